/*
 * Hosts a given IMaze instance as a web HTTP service at a fixed local base address on port 3000.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace MazeServer
{
    public class RESTServer
    {
        private ServiceHost _host;

        private string _baseAddress = "http://localhost:3000/";

        public void OpenHost(IMaze serviceInstance)
        {
            _host = new WebServiceHost(serviceInstance, new Uri(_baseAddress));

            // Raising the message size limit to int.MaxValue keeps large requests from being
            // rejected by the binding's default limit.
            WebHttpBinding binding = new WebHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue
            };

            _host.AddServiceEndpoint(typeof(IMaze), binding, "");

            ServiceBehaviorAttribute behavior = _host.Description.Behaviors.Find<ServiceBehaviorAttribute>();

            // Single instance mode is required when the host is built around an existing object,
            // so every request goes to that one Service.
            behavior.InstanceContextMode = InstanceContextMode.Single;

            _host.Open();
        }
    }
}
