using System;
using System.ServiceModel;

namespace Raldator.ClientLibUtils
{
   /// <summary>
   /// The WCF contract that FenveviaServerComms hosts and FenveviaClientComms calls.
   /// </summary>
   [ServiceContract]
   public interface IFenveviaClientServerComms
   {
      [OperationContract]
      string[] GetMonitorStatuses();

      [OperationContract]
      string[] GetMessages();
   }
}
