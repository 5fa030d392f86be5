// Does the COM client's part: mono KRlSelcaBD.Example.exe HOST:PORT USER PASSWORD [PROVIDER]
namespace KRlSelcaBD.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var servidor = new KRlSelca();
            servidor.Set_Appserver(args[0], "KRlSelcaWCF");
            object datos;
            string error;
            // The login array holds the user, then the password. A result of 0 lets the calls
            // below run; on failure the reason comes back in error and is printed with the result.
            int resultado = servidor.ProgramLogin(new object[] { args[1], args[2] }, out datos, out error);
            System.Console.WriteLine("ProgramLogin: " + resultado + " " + error);
            if (resultado == 0)
            {
                System.Console.WriteLine("BuscarFechaServidor: " + servidor.BuscarFechaServidor());
                Midas.IAppServer appServer = servidor;
                System.Console.WriteLine("AS_GetProviderNames: " + appServer.AS_GetProviderNames());
                // The optional fourth argument is the provider name, needed only for the record
                // fetch; without it the program ends after listing the providers.
                if (args.Length > 3)
                {
                    int recsOut;
                    object parametros = System.DBNull.Value, ownerData = "";
                    // Count -1 and an empty command text are passed as in the tests; parametros
                    // and ownerData go by reference, so they may hold other values after the call.
                    byte[] paquete = (byte[])appServer.AS_GetRecords(args[3], -1, out recsOut, 0, "", ref parametros, ref ownerData);
                    System.Console.WriteLine("AS_GetRecords: " + System.Text.Encoding.UTF8.GetString(paquete));
                }
            }
            // Dispose comes last, because the tests show that a call made after it fails with a
            // COMException.
            servidor.Dispose();
        }
    }
}
