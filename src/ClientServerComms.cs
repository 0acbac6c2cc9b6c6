/*
 * Hosts and calls a WCF service for monitor statuses and messages. It runs over HTTP or named
 * pipes, as the "commshost" setting decides. FenveviaServerComms.Initialise builds a ServiceHost
 * at the address GetHost returns and opens it, and Shutdown closes it. FenveviaClientComms
 * resolves the same address through GetHost and forwards each call to the one proxy it created.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;

using Raldator.LibUtils;
using System.ServiceModel.Channels;

namespace Raldator.ClientLibUtils
{
   public class FenveviaServerComms : IFenveviaClientServerComms
   {
      public virtual string[] GetMonitorStatuses()
      {
         //Return dummy data, needed here to trigger implementation of the inherited calls in each test derived class
         return new string[] { "GetMonitorStatuses" };
      }

 
      /// <summary>
      /// Like GetMonitorStatuses, returns a one-element array holding the method's own name.
      /// </summary>
      public virtual string[] GetMessages()
      {
         return new string[] { "GetMessages" };
      }

      /// <summary>
      /// A null _type makes the host serve FenveviaServerComms itself, while a derived class can
      /// pass its own type so that its overrides are served.
      /// </summary>
      public void Initialise(Type _type = null)
      {
         string sHost = GetHost();

         m_ServiceHost = new ServiceHost(_type != null ? _type : typeof(FenveviaServerComms), new Uri(sHost));

         // Both endpoints carry the whole contract under two relative addresses. HTTP is used when
         // sHost.Begins("http") holds, and named pipes otherwise, which fits the net.pipe default
         // from GetHost.
         if (sHost.Begins("http"))
         {
            m_ServiceHost.AddServiceEndpoint(typeof(IFenveviaClientServerComms), new BasicHttpBinding(), "GetMonitorStatuses");
            m_ServiceHost.AddServiceEndpoint(typeof(IFenveviaClientServerComms), new BasicHttpBinding(), "GetMessages");
         }
         else
         {
            m_ServiceHost.AddServiceEndpoint(typeof(IFenveviaClientServerComms), new NetNamedPipeBinding(), "GetMonitorStatuses");
            m_ServiceHost.AddServiceEndpoint(typeof(IFenveviaClientServerComms), new NetNamedPipeBinding(), "GetMessages");
         }

         // Endpoints have to be added before Open, because an opened ServiceHost no longer accepts
         // them.
         m_ServiceHost.Open();
         FenveviaTracer.Trace("() - returns");
      }

      public void Shutdown()
      {
         // Exceptions from Close are discarded, including the NullReferenceException raised if
         // Initialise never ran and m_ServiceHost is still null.
         try
         {
            m_ServiceHost.Close();
         }
         catch
         {
         }
      }

      public static string GetHost()
      {
         string sHost = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.OfficeIntegration, false)["commshost"];

         // An empty setting falls back to the local named-pipe base address.
         if (sHost.IsEmpty())
         {
            sHost = "net.pipe://localhost";
         }

         return sHost;
      }

      private ServiceHost m_ServiceHost;
   }

   public class FenveviaClientComms
   {
      public FenveviaClientComms()
      {
         string sHost = FenveviaServerComms.GetHost();

         if (sHost.Begins("http"))
         {
            BasicHttpBinding binding = new BasicHttpBinding();

            // HTTP gets 20 seconds to open and 10 seconds per send, while pipes get 10 and 5.
            binding.OpenTimeout = new TimeSpan(0, 0, 20);
            binding.SendTimeout = new TimeSpan(0, 0, 10);

            // Both operations go through the GetMonitorStatuses endpoint, which carries the full
            // contract. WCF opens the channel on its first call, within OpenTimeout.
            ChannelFactory<IFenveviaClientServerComms> myChannelFactory = new ChannelFactory<IFenveviaClientServerComms>(binding, new EndpointAddress(sHost + "/GetMonitorStatuses"));

            httpProxy = myChannelFactory.CreateChannel();
         }
         else
         {
            NetNamedPipeBinding binding = new NetNamedPipeBinding();

            binding.OpenTimeout = new TimeSpan(0, 0, 10);
            binding.SendTimeout = new TimeSpan(0, 0, 5);

            ChannelFactory<IFenveviaClientServerComms> myChannelFactory = new ChannelFactory<IFenveviaClientServerComms>(binding, new EndpointAddress(sHost + "/GetMonitorStatuses"));

            pipeProxy = myChannelFactory.CreateChannel();
         }
      }

      public virtual string[] GetMonitorStatuses()
      {
         // The pipe proxy is tried first. Null comes back only when neither proxy is set, which a
         // derived class can arrange through the protected setters.
         if (pipeProxy != null)
         {
            return pipeProxy.GetMonitorStatuses();
         }
         else if (httpProxy != null)
         {
            return httpProxy.GetMonitorStatuses();
         }
         else
         {
            return null;
         }
      }

      public virtual string[] GetMessages()
      {
         if (pipeProxy != null)
         {
            return pipeProxy.GetMessages();
         }
         else if (httpProxy != null)
         {
            return httpProxy.GetMessages();
         }
         else
         {
            return null;
         }
      }

      public IFenveviaClientServerComms httpProxy
      {
			get; protected set;
      }

      public IFenveviaClientServerComms pipeProxy
      {
			get; protected set;
      }

   }
}
