/*
 * Runs KRlSelca against ServidorKRlSelca over net.tcp and checks, call by call, the values that
 * service builds from the arguments once they have passed through KRlSelca. KRlSelcaTests share
 * one in-process host on port 18741 with the providers Empleados and Cargos, and each test gets
 * its own logged-in KRlSelca from Conectado. ReconexionTests instead start the server as a
 * separate mono process on port 18742, kill it and start it again. They then check which calls on
 * objects that were already logged in still work and which report a timeout. In the cases asserted
 * here, server faults and the client's own exceptions both reach the caller as COMException.
 */
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace KRlSelcaBD.Tests
{
    /// <summary>Hosts the stand-in server's service in-process on a loopback port.</summary>
    public class ServidorEnProceso : System.IDisposable
    {
        /// <summary>
        /// Must match the port passed to Abrir below. It is in host:port form, as every
        /// Set_Appserver call here uses.
        /// </summary>
        public const string Direccion = "localhost:18741";
        /// <summary>
        /// The host opens as soon as the fixture is built, before any test of the class runs. It
        /// lists Empleados and Cargos in this order, and any other provider name, such as Nominas
        /// below, gets a fault.
        /// </summary>
        private readonly System.ServiceModel.ServiceHost host = KRlSelcaServer.Program.Abrir(18741, new[] { "Empleados", "Cargos" });
        public void Dispose() { host.Close(); }
    }

    /// <summary>
    /// xUnit builds one ServidorEnProceso for all tests of this class and disposes it, closing the
    /// host, after the last one.
    /// </summary>
    public class KRlSelcaTests : IClassFixture<ServidorEnProceso>
    {
        /// <summary>
        /// Each call gives its caller its own KRlSelca. The service keeps one instance per session,
        /// so the login holds only for this object's channel. A failed login fails the calling test
        /// here, not later. ReconexionTests pass their own address.
        /// </summary>
        public static KRlSelca Conectado(string direccion = ServidorEnProceso.Direccion)
        {
            var servidor = new KRlSelca();
            servidor.Set_Appserver(direccion, "KRlSelcaWCF");
            object datos;
            string error;
            Assert.Equal(0, servidor.ProgramLogin(new object[] { "ana", "secreto" }, out datos, out error));
            return servidor;
        }

        [Fact]
        public void ConectaEIniciaSesion()
        {
            var servidor = new KRlSelca();
            servidor.Set_Appserver(ServidorEnProceso.Direccion, "KRlSelcaWCF");
            object datos;
            string error;
            // An empty password gives 1 and the error text; the same object then logs in on its
            // next try, so a refused login does not spoil its channel.
            Assert.Equal(1, servidor.ProgramLogin(new object[] { "ana", "" }, out datos, out error));
            Assert.Equal("Falta el usuario o la clave", error);
            Assert.Equal(0, servidor.ProgramLogin(new object[] { "ana", "secreto" }, out datos, out error));
            // On success datos holds a one-element array with just the user name.
            Assert.Equal(new object[] { "ana" }, (object[])datos);
            Assert.Equal("", error);
        }

        [Fact]
        public void LeePorUnProveedor()
        {
            Midas.IAppServer servidor = Conectado();
            Assert.Equal("Empleados,Cargos", servidor.AS_GetProviderNames());
            object ownerData = "x";
            // The service answers ProviderName|OwnerData, so Cargos and x give Cargos|x.
            Assert.Equal("Cargos|x", servidor.AS_GetParams("Cargos", ref ownerData));
            int recsOut;
            object parametros = "7";
            // The single value 7 reaches the server as a one-element array: RecsOut is that
            // array's length, 1, and joining it gives SELECT|7. Afterwards parametros holds empty
            // text.
            var paquete = (byte[])servidor.AS_GetRecords("Empleados", -1, out recsOut, 0, "SELECT", ref parametros, ref ownerData);
            Assert.Equal("SELECT|7", System.Text.Encoding.UTF8.GetString(paquete));
            Assert.Equal(1, recsOut);
            Assert.Equal("", parametros);
            parametros = System.DBNull.Value;
            // With DBNull.Value and a null command text, recsOut is still 1, and both parts come
            // out as empty text around the separator, giving |.
            paquete = (byte[])servidor.AS_GetRecords("Empleados", -1, out recsOut, 0, null, ref parametros, ref ownerData);
            Assert.Equal("|", System.Text.Encoding.UTF8.GetString(paquete));
            Assert.Equal(1, recsOut);
        }

        [Fact]
        public void EscribePorUnProveedor()
        {
            Midas.IAppServer servidor = Conectado();
            int errores;
            object ownerData = null;
            // The service returns null, which arrives here as DBNull.Value. It sets OwnerData to
            // the delta's length, 3.
            Assert.Equal(System.DBNull.Value, servidor.AS_ApplyUpdates("Empleados", new byte[] { 1, 2, 3 }, -1, out errores, ref ownerData));
            Assert.Equal(0, errores);
            Assert.Equal(3, ownerData);
            // ownerData, now 3, is passed along by reference; the reply is Row|RequestType.
            Assert.Equal("fila|2", servidor.AS_RowRequest("Empleados", "fila", 2, ref ownerData));
            object parametros = "p";
            // AS_Execute returns nothing, so its result is read from ownerData, which the service
            // sets to CommandText|Params.
            servidor.AS_Execute("Cargos", "UPDATE", ref parametros, ref ownerData);
            Assert.Equal("UPDATE|p", ownerData);
        }

        [Fact]
        public void PideDatosAlProveedor()
        {
            Midas.IAppServer servidor = Conectado();
            Assert.Equal("a|b", servidor.AS_DataRequest("Empleados", new object[] { "a", "b" }));
            // DBNull.Value as Data comes back as empty text.
            Assert.Equal("", servidor.AS_DataRequest("Empleados", System.DBNull.Value));
        }

        [Fact]
        public void LlamadasDelPrograma()
        {
            var servidor = Conectado();
            object datos;
            string error;
            // Generic returns the array length and echoes the array: two items give 2.
            Assert.Equal(2, servidor.Generic(new object[] { "a", 5 }, out datos));
            Assert.Equal(new object[] { "a", 5 }, (object[])datos);
            // A single DBNull.Value still counts 1, so the server receives a one-element array.
            Assert.Equal(1, servidor.Generic(System.DBNull.Value, out datos));
            Assert.Equal(1, servidor.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error));
            Assert.Equal(new object[] { "SELECT 1" }, (object[])datos);
            Assert.Equal("", error);
            servidor.BuscarPathProgramaArreglo(new object[] { "P1", "P2" }, "prm", "A", "ana", out datos);
            // Each program name is joined with the three strings, one entry per name.
            Assert.Equal(new object[] { "P1|prm|A|ana", "P2|prm|A|ana" }, (object[])datos);
            Assert.Equal(3, servidor.GenerarRMT(new object[] { 1, 2, 3 }));
            servidor.AsignaEmpresa(new object[] { "01" });
            servidor.ActualizarSalidas("P1");
            // The date is the server's local time, accepted within one minute either way of the
            // test's clock.
            Assert.InRange(servidor.BuscarFechaServidor(), System.DateTime.Now.AddMinutes(-1), System.DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ElFalloDelServidorLlegaComoCOMException()
        {
            var servidor = Conectado();
            int recsOut;
            object parametros = "", ownerData = null;
            // A fault's text reaches ex.Message unchanged, with no type name in front.
            var ex = Assert.Throws<System.Runtime.InteropServices.COMException>(() => servidor.AS_GetRecords("Nominas", -1, out recsOut, 0, "", ref parametros, ref ownerData));
            Assert.Equal("Proveedor desconocido: Nominas", ex.Message);
            // A KRlSelca that never logged in has a session whose instance has no user, so the
            // server refuses every call except ProgramLogin.
            var sinSesion = new KRlSelca();
            sinSesion.Set_Appserver(ServidorEnProceso.Direccion, "KRlSelcaWCF");
            ex = Assert.Throws<System.Runtime.InteropServices.COMException>(() => sinSesion.BuscarFechaServidor());
            Assert.Equal("La sesion no ha iniciado sesion (BuscarFechaServidor)", ex.Message);
        }

        [Fact]
        public void DisposeCierraElCanal()
        {
            var servidor = Conectado();
            servidor.Dispose();
            var ex = Assert.Throws<System.Runtime.InteropServices.COMException>(() => servidor.BuscarFechaServidor());
            // For a client-side exception the message starts with the exception type's full name
            // and two spaces.
            Assert.StartsWith("System.ObjectDisposedException  ", ex.Message);
        }
    }

    /// <summary>Runs the stand-in server as its own process: ending it drops the connection cleanly.</summary>
    public class ReconexionTests
    {
        /// <summary>
        /// A different port from the fixture's 18741, so this server and the in-process host do not
        /// collide.
        /// </summary>
        private const string Direccion = "localhost:18742";

        private static System.Diagnostics.Process Iniciar()
        {
            // KRlSelcaServer.exe is found relative to the test output folder; standard output is
            // redirected so Iniciar can wait on it.
            var proceso = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "KRlSelcaServer.exe 18742 Empleados")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = System.AppDomain.CurrentDomain.BaseDirectory
            });
            // The server prints its first line only after host.Open, so once it has been read the
            // endpoint is listening.
            proceso.StandardOutput.ReadLine();
            return proceso;
        }

        [Fact]
        public void ReconectaTrasReiniciarElServidor()
        {
            var proceso = Iniciar();
            try
            {
                // Six separate objects, each logged in, one for each kind of call checked after
                // the restart.
                var registros = KRlSelcaTests.Conectado(Direccion);
                var cambios = KRlSelcaTests.Conectado(Direccion);
                var sql = KRlSelcaTests.Conectado(Direccion);
                var fecha = KRlSelcaTests.Conectado(Direccion);
                var proveedor = KRlSelcaTests.Conectado(Direccion);
                var sesion = KRlSelcaTests.Conectado(Direccion);
                proceso.Kill();
                // Waiting for the exit makes sure the connections are gone before the next calls.
                proceso.WaitForExit();
                object parametros = "7", ownerData = null, datos;
                string error;
                // While the server is down, login returns 1 with an error text instead of
                // throwing.
                Assert.Equal(1, sesion.ProgramLogin(new object[] { "ana", "secreto" }, out datos, out error));
                Assert.NotEmpty(error);
                proceso = Iniciar();
                int cuenta;
                // The restarted process has no sessions, and it refuses every call but
                // ProgramLogin from a session without a login. These three calls still succeed, so
                // KRlSelca opens a new logged-in session for them.
                var paquete = (byte[])registros.AS_GetRecords("Empleados", -1, out cuenta, 0, "SELECT", ref parametros, ref ownerData);
                Assert.Equal("SELECT|7", System.Text.Encoding.UTF8.GetString(paquete));
                Assert.Equal(System.DBNull.Value, cambios.AS_ApplyUpdates("Empleados", new byte[] { 1 }, -1, out cuenta, ref ownerData));
                Assert.Equal(1, sql.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error));
                // BuscarFechaServidor and AS_GetParams instead fail with a TimeoutException whose
                // text asks the user to log in again.
                var ex = Assert.Throws<System.Runtime.InteropServices.COMException>(() => fecha.BuscarFechaServidor());
                Assert.Equal("System.TimeoutException  El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", ex.Message);
                ex = Assert.Throws<System.Runtime.InteropServices.COMException>(() => proveedor.AS_GetParams("Empleados", ref ownerData));
                Assert.Equal("System.TimeoutException  El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", ex.Message);
            }
            finally
            {
                // proceso holds the restarted process by now, so no server outlives the test, even
                // when an assertion fails.
                proceso.Kill();
            }
        }
    }
}
