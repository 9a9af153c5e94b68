// Stand-in for the end of a reservation system session (Fenvato.TravelData.Factory), which can't be had.
namespace Fenvato.TravelData.Factory
{
    using System.Collections.Generic;

    /// <summary>
    /// The end of a session on a booking file.
    /// </summary>
    public class EndBookingFileResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndBookingFileResponse"/> class.
        /// </summary>
        public EndBookingFileResponse()
        {
            this.ErrorMessages = new List<string>();
        }

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        public List<string> ErrorMessages { get; private set; }
    }
}
