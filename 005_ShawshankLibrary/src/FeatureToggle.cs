/*
 * Asks the licence web service for the features switched on for ProtectionInterface.ProductKey and
 * keeps their names in Features. The SOAP client is created under ProtectionInterface.ClientLock.
 * A communication, timeout or invalid-operation failure aborts the client and leaves Features
 * empty or partly filled. Other exceptions are not caught.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ShawshankLibrary.ActiLifeWebServicesV4;

namespace ShawshankLibrary
{
    /// <summary>Which optional features are switched on, as the licence web service lists them.</summary>
    public class FeatureToggle
    {
        public FeatureToggle()
        {
            Features = new List<string>();
            ActiLifeWebServicesSoapClient client;
            lock (ProtectionInterface.ClientLock)
                client = new ActiLifeWebServicesSoapClient();
            try
            {
                string[] features = client.FeatureToggleList(new FeatureToggleListRequest(ProtectionInterface.ProductKey)).features;
                if (features != null)
                    Features.AddRange(features);
                client.Close();
            }
            catch (Exception e) when (e is CommunicationException || e is TimeoutException || e is InvalidOperationException)
            {
                client.Abort();
            }
        }

        public List<string> Features { get; private set; }
    }
}
