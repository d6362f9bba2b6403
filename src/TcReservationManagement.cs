/*
 * Gets the reservation service from a connection at construction. It then forwards check-in,
 * check-out and cancel-check-out of object arrays to that service and returns its ServiceData
 * unchanged.
 */
using Siemens.Automation.TcGateway.Basic.TcAdapter.TcAdapter;
using Siemens.Automation.TcGateway.TcAdapter;
using Teamcenter.Services.Strong.Core;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;

namespace Siemens.Automation.TcGateway.TcAdapter
{
    class TcReservationManagement : ITcReservationManagement
    {
        internal ReservationService ReservationService { get; set; }

        internal TcReservationManagement(Connection connection)
        {
            ReservationService = Teamcenter.Services.Strong.Core.ReservationService.getService(connection);
        }

        #region Interface Implementation

        public ServiceData CheckIn(ModelObject[] modelObjects)
        {
            return ReservationService.Checkin(modelObjects);
        }

        public ServiceData CheckOut(ModelObject[] modelObjects)
        {
            // Both extra check-out arguments are sent as empty strings, so only the objects carry
            // any content.
            return ReservationService.Checkout(modelObjects, string.Empty, string.Empty);
        }

        public ServiceData CancelCheckOut(ModelObject[] modelObjects)
        {
            return ReservationService.CancelCheckout(modelObjects);
        }

        #endregion Interface Implementation
    }
}
