namespace KRlSelcaBD.ServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://kactus", ConfigurationName = "ServiceReference.IKRlSelcaWCF", SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IKRlSelcaWCF
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AS_ApplyUpdates", ReplyAction = "http://kactus/IKRlSelcaWCF/AS_ApplyUpdatesResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AS_GetRecords", ReplyAction = "http://kactus/IKRlSelcaWCF/AS_GetRecordsResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AS_DataRequest", ReplyAction = "http://kactus/IKRlSelcaWCF/AS_DataRequestResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AS_GetProviderNames", ReplyAction = "http://kactus/IKRlSelcaWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AS_GetParams", ReplyAction = "http://kactus/IKRlSelcaWCF/AS_GetParamsResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AS_RowRequest", ReplyAction = "http://kactus/IKRlSelcaWCF/AS_RowRequestResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AS_Execute", ReplyAction = "http://kactus/IKRlSelcaWCF/AS_ExecuteResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/ProgramLogin", ReplyAction = "http://kactus/IKRlSelcaWCF/ProgramLoginResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/Generic", ReplyAction = "http://kactus/IKRlSelcaWCF/GenericResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/BuscarFechaServidor", ReplyAction = "http://kactus/IKRlSelcaWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/ActualizarSalidas", ReplyAction = "http://kactus/IKRlSelcaWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/BuscarPathProgramaArreglo", ReplyAction = "http://kactus/IKRlSelcaWCF/BuscarPathProgramaArregloResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/GenerarRMT", ReplyAction = "http://kactus/IKRlSelcaWCF/GenerarRMTResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/AsignaEmpresa", ReplyAction = "http://kactus/IKRlSelcaWCF/AsignaEmpresaResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKRlSelcaWCF/EjecutarSQL", ReplyAction = "http://kactus/IKRlSelcaWCF/EjecutarSQLResponse"), System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
