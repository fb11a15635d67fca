namespace MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipoPontoDeVenda", Namespace="http://schemas.datacontract.org/2004/07/FrameworkUtilZenrizo.Types")]
    public enum TipoPontoDeVenda : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Nfce = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sat = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mfe = 3,
    }
}
