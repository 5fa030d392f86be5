/*
 * Exposes a WCF service to COM clients: KRlSelca implements IAppServer and IKRlSelca by forwarding
 * each call to the channel in com, turning COM-style arguments such as DBNull or untyped objects
 * into the object arrays the contract takes, and most failures into COMException. Set_Appserver
 * must run first to create the channel, and ProgramLogin records its input in g_data_in. Every AS_
 * method except AS_Execute, plus EjecutarSQL, reconnects on a communication error, and three of
 * them also on a timeout: InicializaServer opens a new channel from the stored endpoint values,
 * replays that login, and the call is retried once. Dispose releases the channel.
 */
using Midas;
using System.Runtime.InteropServices;
namespace KRlSelcaBD
{
    [Guid("35B8077A-4A1C-4048-9E5C-E51C624CB38B"),
    ClassInterface(ClassInterfaceType.AutoDual), ProgId("KRlSelcaBD.KRlSelca"),
    ComVisible(true)]
    public class KRlSelca : IKRlSelca, IAppServer, System.IDisposable
    {
        /// <summary>
        /// Text placed after the exception type name when a communication error or timeout is not
        /// retried. For example, a timeout in AS_GetParams raises a COMException reading
        /// "System.TimeoutException", two spaces, then this text.
        /// </summary>
        private string MensajeInactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Every forwarding method calls through this WCF channel. It is null until Set_Appserver
        /// runs and is replaced on each reconnect.
        /// </summary>
        private ServiceReference.IKRlSelcaWCF com;
        /// <summary>
        /// g_data_in holds the input of the latest ProgramLogin so that InicializaServer can replay
        /// it. g_data_out only receives the replayed login's output and is not read anywhere in
        /// this class.
        /// </summary>
        private object g_data_in, g_data_out;
        /// <summary>
        /// Error text from the replayed login, used as the COMException message when that login
        /// returns 1.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// The endpoint arguments from the last Set_Appserver call are kept here so that a
        /// reconnect can build a new channel with the same values.
        /// </summary>
        private string g_valueA;
        private string g_valueB;
        /// <summary>
        /// COM activation needs this parameterless constructor, and the object holds no channel
        /// until Set_Appserver is called.
        /// </summary>
        public KRlSelca()
        { }
        /// <summary>
        /// Reconnects in two steps: it builds a new channel from the stored endpoint values, then
        /// logs in again with the stored input. The caller's single retry therefore runs on a fresh
        /// channel that has already logged in.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_valueA, g_valueB);
            // A login result of 1, also given when the server cannot be reached, is treated as
            // failure and surfaced with the error text; any other value lets the retry go ahead.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }
        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;
            // Aborts the channel it replaces, so a reconnect releases its connection; callers must
            // call this before any other method or com is null.
            if (com != null)
                ((System.ServiceModel.IClientChannel)com).Abort();
            // Only the wrapper's Channel is kept; the wrapper object itself is dropped after this
            // line.
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKRlSelcaWCF>(valueA, valueB).Channel;
        }
        //Metodos
        private void OnChannelFaulted(object sender, System.EventArgs e) { }
        /// <summary>
        /// Forwards the update delta. On a communication error or a timeout it reconnects and
        /// retries once, and a null reply from either attempt is returned to the COM caller as
        /// DBNull.Value.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object ret;
            try
            {
                ret = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out  ErrorCount, ref  OwnerData);
                if (ret == null)
                    return System.DBNull.Value;
                else
                    return ret;
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                // This catch stays ahead of CommunicationException, from which FaultException
                // derives. A fault the service reports is therefore passed on as a COMException
                // and never causes a reconnect.
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnects, then repeats the call with the same arguments, so ErrorCount comes
                // from the retried call.
                InicializaServer();
                ret = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out  ErrorCount, ref  OwnerData);
                if (ret == null)
                    return System.DBNull.Value;
                else
                    return ret;
            }
            catch (System.TimeoutException)
            { 
                // TimeoutException does not derive from CommunicationException, so it needs its
                // own catch to get the same reconnect and retry.
                InicializaServer() ;
                ret = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out  ErrorCount, ref  OwnerData);
                if (ret == null)
                    return System.DBNull.Value;
                else
                    return ret;
            }
            catch (System.Exception Ex)
            {
                // Any other failure becomes a COMException whose message is the exception type's
                // full name, two spaces, then its message.
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Normalizes the COM arguments before forwarding, since the contract takes an object array
        /// for Params. A null CommandText becomes empty, a DBNull Params becomes "" and is then
        /// wrapped as a one-element array holding "", a Params of 5 becomes {5}, and an existing
        /// object array goes through unchanged.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
                CommandText = "";
            if (Params is System.DBNull) Params = "";
            object[] temp;
            if ((Params is object[]) && !(Params is System.DBNull))
                temp = (object[])Params;
            else
            {
                temp = new object[1];
                temp[0] = Params;
            }
            try
            {
                object oReturn = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref temp, ref OwnerData);
                // After a successful call Params is set to an empty string for the caller. Any
                // parameter array the service sends back in temp is not copied into it.
                Params = "";
                return oReturn;
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnects and retries once with the same normalized arguments; the timeout
                // catch below does the same.
                InicializaServer();
                object oReturn = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref temp, ref OwnerData);
                Params = "";
                return oReturn;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                object oReturn = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref temp, ref OwnerData);
                Params = "";
                return oReturn;
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// A DBNull Data is sent as a one-element array holding an empty string, and any other
        /// value is cast to an object array. Only communication errors reconnect and retry here; a
        /// timeout is reported with the inactivity text.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] temp;
            if (!(Data is System.DBNull))
                temp = (object[])Data;
            else
            {
                temp = new object[1];
                temp[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, temp);
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, temp);
            }
            catch (System.TimeoutException Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Takes no arguments. Failures are handled as in AS_DataRequest: a communication error
        /// leads to one reconnect and retry, and a timeout gives the inactivity text.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// OwnerData is passed by reference, so the value from the service's reply replaces the
        /// caller's. It reconnects only on communication errors, not on timeouts.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Row and RequestType are passed through untouched. Failures are handled as in
        /// AS_GetParams.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message); 
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other AS_ methods, this one never reconnects. A communication error becomes a
        /// COMException carrying only the channel's message, and a timeout gives the inactivity
        /// text.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.TimeoutException Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Forwards the login and returns the service's result code. The input is stored before the
        /// cast and the call, so even a failed login is the one InicializaServer replays later.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                // A p_data_in that is not an object array fails this cast and reaches the last
                // catch, which passes on only the cast message.
                object[] pDataIN = (object[])p_data_in;
                object[] pDataOUT;
                int iReturn = com.ProgramLogin(pDataIN, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return iReturn;
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException oEx)
            {
                // Communication and timeout failures return 1, the failure value InicializaServer
                // checks, with the error text rather than throwing.
                p_data_out = 0;
                p_txtError = oEx.Message;
                return 1;
            }
            catch (System.TimeoutException oEx)
            {
                p_data_out = 0;
                p_txtError = oEx.Message;
                return 1;
            }
            catch (System.Exception oEx)
            {
                throw new COMException(oEx.Message);
            }
        }
        /// <summary>
        /// A DBNull input goes out as a one-element array holding an empty string. Neither
        /// communication errors nor timeouts reconnect here; both are reported with the inactivity
        /// text.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] temp;
            if (pDataIN is System.DBNull)
            {
                temp = new object[1];
                temp[0] = "";
            }
            else
            {
                temp = (object[])pDataIN;
            }
            try
            {
                object[] pDataOut2;
                int iReturn = com.Generic(temp, out pDataOut2);
                pDataOUT = pDataOut2;
                return iReturn;
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + MensajeInactividad); 
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        /// <summary>
        /// Returns the DateTime carried by the service's reply. It never reconnects, and both
        /// communication errors and timeouts give the inactivity text.
        /// </summary>
        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Passes the code string through unchanged, with the same failure handling as
        /// BuscarFechaServidor.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// The cast sits inside the try, so a pArrPrograma that is not an object array becomes a
        /// COMException naming System.InvalidCastException. The three strings are passed through
        /// unchanged.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] PArr = (object[])pArrPrograma;
                object[] pDataOut2;
                com.BuscarPathProgramaArreglo(PArr, pStParams, pStTipUsua, pStCodUsua, out pDataOut2);
                pDataOUT = pDataOut2;
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Returns the service's integer result unchanged. The input cast and the failure handling
        /// work as in BuscarPathProgramaArreglo.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] pData = (object[])pDataIN;
                return com.GenerarRMT(pData);
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Sends the cast array and returns nothing. Failures are translated without any reconnect.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] pData = (object[])pDataIN;
                com.AsignaEmpresa(pData);
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.TimeoutException oEx)
            {
                throw new COMException(oEx.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }

        /// <summary>
        /// Returns the service's result code along with its output array and error text. Like
        /// AS_ApplyUpdates and AS_GetRecords, it reconnects and retries once on both communication
        /// errors and timeouts.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] oData = (object[])pDataIN;
                object[] pDataOut2;
                int iReturn = com.EjecutarSQL(oData, out pDataOut2, out pStError);
                pDataOUT = pDataOut2;
                return iReturn;
            }
            catch (System.ServiceModel.FaultException oEx)
            {
                throw new COMException(oEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                // The input is cast again because the array declared in the try block is out of
                // scope in this catch.
                object[] oData = (object[])pDataIN;
                object[] pDataOut2;
                int iReturn = com.EjecutarSQL(oData, out pDataOut2, out pStError);
                pDataOUT = pDataOut2;
                return iReturn;
            }
            catch (System.TimeoutException)
            {
                InicializaServer();
                object[] oData = (object[])pDataIN;
                object[] pDataOut2;
                int iReturn = com.EjecutarSQL(oData, out pDataOut2, out pStError);
                pDataOUT = pDataOut2;
                return iReturn;
            }
            catch (System.Exception Ex)
            {
                throw new COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        /// <summary>
        /// Releases the channel if one was ever created. A faulted channel is aborted, because
        /// calling Close on a faulted WCF channel throws; any other channel is closed normally.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                var channel = (System.ServiceModel.IClientChannel)com;
                if (channel.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
        }
    }
}
