namespace Fenvato.SpanishResidenceValidation.DataModel
{
    using System.Configuration;

    using Microsoft.EntityFrameworkCore;

    /// <summary>
    /// The storage of the service on PostgreSQL, reached through the connection string named DataModelContainer.
    /// </summary>
    public class DataModelContainer : DbContext
    {
        /// <summary>
        /// Gets or sets the residence queries.
        /// </summary>
        public DbSet<ResidenceQuery> ResidenceQuerySet { get; set; }

        /// <summary>
        /// Gets or sets the tickets.
        /// </summary>
        public DbSet<Ticket> TicketSet { get; set; }

        /// <summary>
        /// Gets or sets the voids.
        /// </summary>
        public DbSet<Void> VoidSet { get; set; }

        /// <summary>
        /// Adds a new ticket to the container.
        /// </summary>
        /// <param name="ticket">The ticket.</param>
        public void AddToTicketSet(Ticket ticket)
        {
            this.TicketSet.Add(ticket);
        }

        /// <summary>
        /// Adds a new void to the container.
        /// </summary>
        /// <param name="voidToAdd">The void.</param>
        public void AddToVoidSet(Void voidToAdd)
        {
            this.VoidSet.Add(voidToAdd);
        }

        /// <summary>
        /// Points the container at the database of the configuration file.
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["DataModelContainer"].ConnectionString);
        }

        /// <summary>
        /// Relates a residence query to the tickets registered against it; its Ticket is read from them, not stored.
        /// </summary>
        /// <param name="modelBuilder">The model builder.</param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ResidenceQuery>().HasMany(query => query.Tickets).WithOne(ticket => ticket.ResidenceQuery).HasForeignKey("ResidenceQueryId");
            modelBuilder.Entity<ResidenceQuery>().Ignore(query => query.Ticket);
        }
    }
}
