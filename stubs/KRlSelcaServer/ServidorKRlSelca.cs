// Stand-in for the application server's service: one instance a session, every reply built from
// the call's own arguments.
namespace KRlSelcaServer
{
    // Under Mono a FaultException's text reaches the client only with IncludeExceptionDetailInFaults.
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServidorKRlSelca : KRlSelcaBD.ServiceReference.IKRlSelcaWCF
    {
        public static string[] Proveedores = new string[0];
        private string usuario;

        private static string Texto(object valor)
        {
            object[] items = valor as object[];
            return items == null ? System.Convert.ToString(valor) : "{" + string.Join(", ", items) + "}";
        }
        /// <summary>Prints the call, then refuses it when the session has not logged in.</summary>
        private void Llamada(string operacion, params object[] argumentos)
        {
            string[] textos = new string[argumentos.Length];
            for (int i = 0; i < argumentos.Length; i++)
                textos[i] = Texto(argumentos[i]);
            System.Console.WriteLine(operacion + "(" + string.Join(", ", textos) + ")");
            if (usuario == null && operacion != "ProgramLogin")
                throw new System.ServiceModel.FaultException("La sesion no ha iniciado sesion (" + operacion + ")");
        }
        private void Proveedor(string operacion, string ProviderName, params object[] argumentos)
        {
            object[] todos = new object[argumentos.Length + 1];
            todos[0] = ProviderName;
            argumentos.CopyTo(todos, 1);
            Llamada(operacion, todos);
            if (System.Array.IndexOf(Proveedores, ProviderName) < 0)
                throw new System.ServiceModel.FaultException("Proveedor desconocido: " + ProviderName);
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Proveedor("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            ErrorCount = 0;
            OwnerData = ((byte[])Delta).Length;
            return null;
        }
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Proveedor("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            RecsOut = Params.Length;
            return System.Text.Encoding.UTF8.GetBytes(CommandText + "|" + string.Join("|", Params));
        }
        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Proveedor("AS_DataRequest", ProviderName, Data);
            return string.Join("|", Data);
        }
        public object AS_GetProviderNames()
        {
            Llamada("AS_GetProviderNames");
            return string.Join(",", Proveedores);
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Proveedor("AS_GetParams", ProviderName, OwnerData);
            return ProviderName + "|" + OwnerData;
        }
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Proveedor("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row + "|" + RequestType;
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Proveedor("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            OwnerData = CommandText + "|" + Params;
        }
        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Llamada("ProgramLogin", pDataIN);
            pDataOUT = new object[0];
            if (pDataIN.Length < 2 || string.IsNullOrEmpty(System.Convert.ToString(pDataIN[0])) || string.IsNullOrEmpty(System.Convert.ToString(pDataIN[1])))
            {
                pStError = "Falta el usuario o la clave";
                return 1;
            }
            usuario = System.Convert.ToString(pDataIN[0]);
            pDataOUT = new object[] { usuario };
            pStError = "";
            return 0;
        }
        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Llamada("Generic", pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }
        public System.DateTime BuscarFechaServidor()
        {
            Llamada("BuscarFechaServidor");
            return System.DateTime.Now;
        }
        public void ActualizarSalidas(string pStCodProg)
        {
            Llamada("ActualizarSalidas", pStCodProg);
        }
        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Llamada("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = new object[pArrPrograma.Length];
            for (int i = 0; i < pArrPrograma.Length; i++)
                pDataOUT[i] = string.Join("|", pArrPrograma[i], pStParams, pStTipUsua, pStCodUsua);
        }
        public int GenerarRMT(object[] pDataIN)
        {
            Llamada("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }
        public void AsignaEmpresa(object[] pDataIN)
        {
            Llamada("AsignaEmpresa", pDataIN);
        }
        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Llamada("EjecutarSQL", pDataIN);
            pDataOUT = pDataIN;
            pStError = "";
            return pDataIN.Length;
        }
    }
}
