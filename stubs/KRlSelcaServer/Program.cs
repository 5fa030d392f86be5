// Stand-in for the application server behind IKRlSelcaWCF, which cannot be had here:
// mono KRlSelcaServer.exe PORT PROVIDER... serves net.tcp://localhost:PORT/KRlSelcaWCF until ended.
namespace KRlSelcaServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string[] proveedores = new string[args.Length - 1];
            System.Array.Copy(args, 1, proveedores, 0, proveedores.Length);
            System.ServiceModel.ServiceHost host = Abrir(int.Parse(args[0]), proveedores);
            System.Console.WriteLine("Escuchando en " + host.Description.Endpoints[0].Address);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        public static System.ServiceModel.ServiceHost Abrir(int puerto, string[] proveedores)
        {
            ServidorKRlSelca.Proveedores = proveedores;
            var host = new System.ServiceModel.ServiceHost(typeof(ServidorKRlSelca));
            host.AddServiceEndpoint(typeof(KRlSelcaBD.ServiceReference.IKRlSelcaWCF),
                new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None),
                "net.tcp://localhost:" + puerto + "/KRlSelcaWCF");
            host.Open();
            return host;
        }
    }
}
