namespace KactusDiscovery
{
    /// <summary>
    /// Builds the WCF channel to the service valueB on the server valueA (host:port) over net.tcp,
    /// which gives the session the contract requires.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }
        public ServiceWrapper(string valueA, string valueB)
        {
            var binding = new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None);
            var factory = new System.ServiceModel.ChannelFactory<T>(binding, new System.ServiceModel.EndpointAddress("net.tcp://" + valueA + "/" + valueB));
            Channel = factory.CreateChannel();
        }
    }
}
