/*
 * Fulfils the SOA client's exception-handler contract by rethrowing each canceled-operation and
 * internal-server exception it receives unchanged instead of recovering from it.
 */
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Exceptions;
using Teamcenter.Schemas.Soa._2006_03.Exceptions;


namespace Siemens.Automation.TcGateway.TcAdapter
{
    class TcAdapterExceptionHandler : ExceptionHandler
    {
        public void HandleException(CanceledOperationException canceledOperationException)
        {
            throw canceledOperationException;
        }

        public void HandleException(InternalServerException internalServerException)
        {
            throw internalServerException;
        }
    }
}
