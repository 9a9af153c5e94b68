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
        /// Names the dependent side of the one-to-one between a residence query and its ticket.
        /// </summary>
        /// <param name="modelBuilder">The model builder.</param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ResidenceQuery>().HasOne(query => query.Ticket).WithOne(ticket => ticket.ResidenceQuery).HasForeignKey<Ticket>("ResidenceQueryId");
        }
    }
}
