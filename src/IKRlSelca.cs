/*
 * A COM-visible interface, with a fixed GUID, listing the application calls KRlSelca offers COM
 * clients next to IAppServer. Arguments typed object let COM variants through, and KRlSelca casts
 * them to the object arrays the WCF contract takes.
 */
using Midas;
using System.Runtime.InteropServices;
namespace KRlSelcaBD
{
    [Guid("0FF72A17-9975-418E-B688-46874DB23B74"),
    ComVisible(true)]
    public interface IKRlSelca
    {
        void Set_Appserver(string valueA, string valueB);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        System.DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
