using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Crea el canal WCF hacia el servidor remoto: net.tcp sin seguridad, con sesion, en
    /// net.tcp://ip:puerto/ y el nombre del contrato sin su I inicial.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string ip, string puerto)
        {
            EndpointAddress direccion = new EndpointAddress("net.tcp://" + ip + ":" + puerto + "/" + typeof(T).Name.Substring(1));
            Channel = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), direccion).CreateChannel();
        }
    }
}
