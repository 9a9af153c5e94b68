namespace Fenvato.SpanishResidenceValidation.DataModel
{
    using System.Linq;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    /// <summary>
    /// The ObjectSet members that the logic calls on the container's sets.
    /// </summary>
    public static class ObjectSetExtensions
    {
        /// <summary>
        /// Copies the values of the given entity into the tracked entity that has the same key.
        /// </summary>
        /// <typeparam name="TEntity">The entity type.</typeparam>
        /// <param name="entitySet">The set of the entity.</param>
        /// <param name="currentEntity">The entity with the current values.</param>
        /// <returns>The tracked entity.</returns>
        public static TEntity ApplyCurrentValues<TEntity>(this DbSet<TEntity> entitySet, TEntity currentEntity) where TEntity : class
        {
            var context = entitySet.GetService<ICurrentDbContext>().Context;
            var keyValues = context.Model.FindEntityType(typeof(TEntity)).FindPrimaryKey().Properties.Select(property => property.PropertyInfo.GetValue(currentEntity)).ToArray();
            var trackedEntity = entitySet.Find(keyValues);
            context.Entry(trackedEntity).CurrentValues.SetValues(currentEntity);
            return trackedEntity;
        }
    }
}
