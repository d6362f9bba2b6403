using Teamcenter.Soa.Client.Model;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Interface to perform Teamcenter ReservationManagement operations.
   /// </summary>
   internal interface ITcReservationManagement
   {
      /// <summary>
      /// This method performs checkin operation on the specified modelObjects.
      /// </summary>
      /// <param name="modelObjects">Teamcenter Model Object Identifiers</param>
      /// <returns>Service Data</returns>
      ServiceData CheckIn(ModelObject[] modelObjects);

      /// <summary>
      /// This method check the specified model objects out.
      /// </summary>
      /// <param name="modelObjects">Teamcenter Model Object Identifiers</param>
      /// <returns>Service Data</returns>
      ServiceData CheckOut(ModelObject[] modelObjects);

      /// <summary>
      /// This method performs cancelcheckout operation on the specified modelObjects.
      /// </summary>
      /// <param name="modelObjects">Teamcenter Model Object Identifiers</param>
      /// <returns>Service Data</returns>
      ServiceData CancelCheckOut(ModelObject[] modelObjects);
   }
}
