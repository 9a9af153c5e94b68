namespace Fenvato.SpanishResidenceValidation
{
    using System;
    using System.ServiceModel;
    using System.Threading;

    using Fenvato.SpanishResidenceValidation.DataModel;

    /// <summary>
    /// Hosts Sara Web Service at the address of the configuration file until it is stopped.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Makes the schema from the data model, then opens the service.
        /// </summary>
        public static void Main()
        {
            using (var container = new DataModelContainer())
            {
                container.Database.EnsureCreated();
            }

            using (var host = new ServiceHost(typeof(SpanishResidenceValidationService)))
            {
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                {
                    Console.WriteLine("Sara Web Service listening on " + endpoint.Address);
                }

                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
