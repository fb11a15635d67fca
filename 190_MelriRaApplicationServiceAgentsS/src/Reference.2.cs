namespace MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao {
    using System.Runtime.Serialization;
    using System;
    using MelriRa.Application.Dtos.Common;
    
    
    /// <summary>
    /// Representa o tipo da marca do ECF
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MarcaEcf", Namespace="http://schemas.datacontract.org/2004/07/FrameworkUtilZenrizo.Types")]
    public enum MarcaEcf : int {
        
        /// <summary>
        /// Marca indefinida
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Indefinida = 0,
        
        /// <summary>
        /// Marca Bematech
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bematech = 1,
        
        /// <summary>
        /// Marca Daruma
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Daruma = 2,
        
        /// <summary>
        /// Marca Epson
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Epson = 3,
        
        /// <summary>
        /// Marca Elgin
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Elgin = 4,
        
        /// <summary>
        /// Marca Sweda
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sweda = 5,
        
        /// <summary>
        /// Marca Zpm
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zpm = 6,
    }
    
    /// <summary>
    /// Representa o tipo da marca do SAT
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MarcaSat", Namespace="http://schemas.datacontract.org/2004/07/FrameworkUtilZenrizo.Types")]
    public enum MarcaSat : int {
        
        /// <summary>
        /// Marca indefinida
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Indefinida = 0,
        
        /// <summary>
        /// Marca Emulador
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Emulador = 1,
        
        /// <summary>
        /// Marca Dimep
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dimep = 2,
        
        /// <summary>
        /// Marca Urano
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Urano = 3,
        
        /// <summary>
        /// Marca Bematech
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bematech = 4,
        
        /// <summary>
        /// Marca Tanca
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tanca = 5,
        
        /// <summary>
        /// Marca Sweda
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sweda = 6,
        
        /// <summary>
        /// Marca Elgin
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Elgin = 7,
        
        /// <summary>
        /// Marca Gertec
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gertec = 8,
        
        /// <summary>
        /// Marca Nitere
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Nitere = 9,
        
        /// <summary>
        /// Marca Braratro
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Braratro = 10,
        
        /// <summary>
        /// Marca Daruma
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Daruma = 11,
        
        /// <summary>
        /// Marca Epson
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Epson = 12,
        
        /// <summary>
        /// Marca Control iD
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ControlId = 13,
        
        /// <summary>
        /// Marca Care
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Care = 14,
    }
    
    /// <summary>
    /// Representa o tipo do ramo de atividade da habilitação de um sistema
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RamoDeAtividade", Namespace="http://schemas.datacontract.org/2004/07/FrameworkUtilZenrizo.Types")]
    public enum RamoDeAtividade : int {
        
        /// <summary>
        /// Ramo de Atividade do tipo Comércio
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Comercio = 0,
        
        /// <summary>
        /// Ramo de Atividade do tipo Farmácia
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Farmacia = 1,
        
        /// <summary>
        /// Ramo de Atividade do tipo Posto de combustível (Gerencial)
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PostoCombustivel = 2,
        
        /// <summary>
        /// Ramo de Atividade do tipo Restaurante
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Restaurante = 3,
    }
    
    /// <summary>
    /// Representa o tipo do código do sistema habilitado
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SerialSistema", Namespace="http://schemas.datacontract.org/2004/07/FrameworkUtilZenrizo.Types")]
    public enum SerialSistema : int {
        
        /// <summary>
        /// Código do sistema do tipo administrador
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Administrador = 0,
        
        /// <summary>
        /// Código do sistema do tipo gerencial
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gerencial = 1,
        
        /// <summary>
        /// Código do sistema do tipo comercial
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Comercial = 2,
        
        /// <summary>
        /// Código do sistema administrador para industria
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdministradorIndustria = 3,
        
        /// <summary>
        /// Código do sistema do tipo MEI
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MEI = 4,
    }
    
    /// <summary>
    /// Representa o tipo da situação do serial
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SituacaoSerial", Namespace="http://schemas.datacontract.org/2004/07/FrameworkUtilZenrizo.Types")]
    public enum SituacaoSerial : int {
        
        /// <summary>
        /// O serial foi gerado
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gerado = 0,
        
        /// <summary>
        /// O serial foi exportado
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exportado = 1,
        
        /// <summary>
        /// O serial foi gravado
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gravado = 2,
        
        /// <summary>
        /// O serial foi vinculado
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vinculado = 3,
        
        /// <summary>
        /// O serial foi habilitado
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Habilitado = 4,
        
        /// <summary>
        /// O serial está atualizado
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Atualizacao = 5,
        
        /// <summary>
        /// O serial foi cancelado
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelado = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IHabilitacaoService")]
    public interface IHabilitacaoService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterDadosDashboard", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterDadosDashboardResponse")]
        DashboardDto ObterDadosDashboard();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterRelatorioSistemasPorRamoDetalhado", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterRelatorioSistemasPorRamoDetalhadoResponse")]
        SistemasPorRamoDetalhadoDto[] ObterRelatorioSistemasPorRamoDetalhado(int nivelDetalhamento);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterSistemasG5NaoAtualizadosParaG6PorCnpjRevenda", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterSistemasG5NaoAtualizadosParaG6PorCnpjRevendaRes" +
            "ponse")]
        HabilitacaoResumoDto[] ObterSistemasG5NaoAtualizadosParaG6PorCnpjRevenda(string cnpjRevenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoCompletaPorId", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoCompletaPorIdResponse")]
        HabilitacaoCompletaDto ObterHabilitacaoCompletaPorId(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/SalvarHabilitacao", ReplyAction="http://tempuri.org/IHabilitacaoService/SalvarHabilitacaoResponse")]
        int SalvarHabilitacao(HabilitacaoCompletaDto habilitacaoCompletaDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/AlterarCnpjERazaoSocial", ReplyAction="http://tempuri.org/IHabilitacaoService/AlterarCnpjERazaoSocialResponse")]
        void AlterarCnpjERazaoSocial(string cnpj, string razao, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/SalvarHabilitacaoRefatorado", ReplyAction="http://tempuri.org/IHabilitacaoService/SalvarHabilitacaoRefatoradoResponse")]
        void SalvarHabilitacaoRefatorado(HabilitacaoCompletaDto habilitacao, bool viaCliente, string nomeMunicipio, string uf, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoCompletaPorNumeroSerialECodigoVal" +
            "idacao", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoCompletaPorNumeroSerialECodigoValidacaoRespo" +
            "nse")]
        HabilitacaoCompletaDto ObterHabilitacaoCompletaPorNumeroSerialECodigoValidacao(SerialComCodigoDeSegurancaDto serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoMatrizFilial", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoMatrizFilialResponse")]
        HabilitacaoCompletaDto ObterHabilitacaoMatrizFilial(SerialComCodigoDeSegurancaDto serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoCompletaPorCnpjClienteF" +
            "inal", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoCompletaPorCnpjClienteFinalResponse")]
        HabilitacaoCompletaDto[] ObterListaHabilitacaoCompletaPorCnpjClienteFinal(string cnpjCliente);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoCompletaPorCnpjRevenda" +
            "", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoCompletaPorCnpjRevendaResponse")]
        HabilitacaoCompletaDto[] ObterListaHabilitacaoCompletaPorCnpjRevenda(string cnpjRevenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoResumoPorCnpjRevenda" +
            "", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoResumoPorCnpjRevendaResponse")]
        HabilitacaoResumoDto[] ObterListaHabilitacaoResumoPorCnpjRevenda(string cnpjRevenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoResumoPorCnpjRevendaS" +
            "implificado", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoResumoPorCnpjRevendaSimplifica" +
            "doResponse")]
        HabilitacaoResumoDto[] ObterListaHabilitacaoResumoPorCnpjRevendaSimplificado(string cnpjRevenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterSistemasHabilitadosPorPeriodo", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterSistemasHabilitadosPorPeriodoResponse")]
        ResumoHabilitadoPeriodoDto ObterSistemasHabilitadosPorPeriodo(string dataInicial, string dataFinal);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterResumoSerialPorNumeroSerial", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterResumoSerialPorNumeroSerialResponse")]
        ResumoSerialDto ObterResumoSerialPorNumeroSerial(string numeroSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoResumoPorCnpjClienteF" +
            "inal", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterListaHabilitacaoResumoPorCnpjClienteFinalResponse")]
        HabilitacaoResumoDto[] ObterListaHabilitacaoResumoPorCnpjClienteFinal(string cnpjClienteFinal);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoCompletaPorNumeroSerial", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoCompletaPorNumeroSerialRespon" +
            "se")]
        HabilitacaoCompletaDto ObterHabilitacaoCompletaPorNumeroSerial(string numeroSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/PesquisarHabilitacaoPorRazaoSocialDocumento" +
            "NumeroSerial", ReplyAction="http://tempuri.org/IHabilitacaoService/PesquisarHabilitacaoPorRazaoSocialDocumentoNumeroSe" +
            "rialResponse")]
        HabilitacaoListaDto[] PesquisarHabilitacaoPorRazaoSocialDocumentoNumeroSerial(string informacao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/GerarContraChave", ReplyAction="http://tempuri.org/IHabilitacaoService/GerarContraChaveResponse")]
        string GerarContraChave(string chave, bool revalidacaoSolicitadaPeloCliente);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/RetornarXml", ReplyAction="http://tempuri.org/IHabilitacaoService/RetornarXmlResponse")]
        string RetornarXml(HabilitacaoXmlDto habilitarCompletoDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/GerarNovosSeriais", ReplyAction="http://tempuri.org/IHabilitacaoService/GerarNovosSeriaisResponse")]
        string[] GerarNovosSeriais(SerialSistema serialSistema, SerialSistema sistemaOrigem, int quantidade, string versao, bool atualizacao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterRegistrosBlacklist", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterRegistrosBlacklistResponse")]
        string[] ObterRegistrosBlacklist();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ExportarBlacklist", ReplyAction="http://tempuri.org/IHabilitacaoService/ExportarBlacklistResponse")]
        string[] ExportarBlacklist();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterXmlAtualizado", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterXmlAtualizadoResponse")]
        string ObterXmlAtualizado(string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoListaPorIdRevenda", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoListaPorIdRevendaResponse")]
        HabilitacaoListaDto[] ObterHabilitacaoListaPorIdRevenda(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/RequisitarHabilitacao", ReplyAction="http://tempuri.org/IHabilitacaoService/RequisitarHabilitacaoResponse")]
        string RequisitarHabilitacao(RequisicaoCompletaDto requisicaoCompleta);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/RetornarCodigoDeSeguranca", ReplyAction="http://tempuri.org/IHabilitacaoService/RetornarCodigoDeSegurancaResponse")]
        string RetornarCodigoDeSeguranca(string numeroSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/AdicionarLicencas", ReplyAction="http://tempuri.org/IHabilitacaoService/AdicionarLicencasResponse")]
        bool AdicionarLicencas(int idHabilitacao, int quantidade, string numeroNota);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/AlterarVersaoSistema", ReplyAction="http://tempuri.org/IHabilitacaoService/AlterarVersaoSistemaResponse")]
        bool AlterarVersaoSistema(string serial, SerialSistema sistema, string justificativa, string nomeUsuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/CancelarSistema", ReplyAction="http://tempuri.org/IHabilitacaoService/CancelarSistemaResponse")]
        bool CancelarSistema(string numeroSerial, string motivo, string justificativa);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoResumoQuantidadePorCnpjRev" +
            "enda", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterHabilitacaoResumoQuantidadePorCnpjRevendaResponse")]
        HabilitacaoResumoQuantidadeDto ObterHabilitacaoResumoQuantidadePorCnpjRevenda(string cnpjRevenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/ObterUltimosSeriais", ReplyAction="http://tempuri.org/IHabilitacaoService/ObterUltimosSeriaisResponse")]
        SerialCompletoDto[] ObterUltimosSeriais(int quantidade);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/GerarSerialFullOnline", ReplyAction="http://tempuri.org/IHabilitacaoService/GerarSerialFullOnlineResponse")]
        string GerarSerialFullOnline(string sistema, int quantidade, int idRevenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/GerarSerialAtualizacaoOnline", ReplyAction="http://tempuri.org/IHabilitacaoService/GerarSerialAtualizacaoOnlineResponse")]
        string GerarSerialAtualizacaoOnline(string sistemaDestino, int quantidade, int idRevenda, string sistemaOrigem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/SetarG5ComoNaoAtualizado", ReplyAction="http://tempuri.org/IHabilitacaoService/SetarG5ComoNaoAtualizadoResponse")]
        void SetarG5ComoNaoAtualizado(string serialG5);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/AdicionarModulosNoSerial", ReplyAction="http://tempuri.org/IHabilitacaoService/AdicionarModulosNoSerialResponse")]
        void AdicionarModulosNoSerial(string serial, ModuloCompletoDto[] modulos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoService/AlterarAtualizacaoParaCopiaFull", ReplyAction="http://tempuri.org/IHabilitacaoService/AlterarAtualizacaoParaCopiaFullResponse")]
        void AlterarAtualizacaoParaCopiaFull(bool isCopiaFull, string numeroSerial);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IHabilitacaoServiceWeb")]
    public interface IHabilitacaoServiceWeb {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoServiceWeb/ObterXmlDaHabilitacao", ReplyAction="http://tempuri.org/IHabilitacaoServiceWeb/ObterXmlDaHabilitacaoResponse")]
        string ObterXmlDaHabilitacao(string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoServiceWeb/GerarContraChaveValidacao", ReplyAction="http://tempuri.org/IHabilitacaoServiceWeb/GerarContraChaveValidacaoResponse")]
        string GerarContraChaveValidacao(string serial, bool revalidacaoSolicitadaPeloCliente);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IHabilitacaoSiteService")]
    public interface IHabilitacaoSiteService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoSiteService/GerarSerialAdquiridoPeloSite", ReplyAction="http://tempuri.org/IHabilitacaoSiteService/GerarSerialAdquiridoPeloSiteResponse")]
        string GerarSerialAdquiridoPeloSite(string documentoRevenda, string sistemaOrigem, string sistemaDestino, string atualizacao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoSiteService/ObterSerialExisteESistema", ReplyAction="http://tempuri.org/IHabilitacaoSiteService/ObterSerialExisteESistemaResponse")]
        string ObterSerialExisteESistema(string serial);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IMunicipioService")]
    public interface IMunicipioService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMunicipioService/ObterMunicipioCompletoPorNome", ReplyAction="http://tempuri.org/IMunicipioService/ObterMunicipioCompletoPorNomeResponse")]
        MunicipioCompletoDto ObterMunicipioCompletoPorNome(string descricaoMunicipio, string descricaoUf);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMunicipioService/ObterMunicipioCompletoPorNomeESiglaUf", ReplyAction="http://tempuri.org/IMunicipioService/ObterMunicipioCompletoPorNomeESiglaUfResponse")]
        MunicipioCompletoDto ObterMunicipioCompletoPorNomeESiglaUf(string nomeMunicipio, string siglaUf);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMunicipioService/ObterMunicipioCompletoPorId", ReplyAction="http://tempuri.org/IMunicipioService/ObterMunicipioCompletoPorIdResponse")]
        MunicipioCompletoDto ObterMunicipioCompletoPorId(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMunicipioService/ObterMunicipioListaPorIdUf", ReplyAction="http://tempuri.org/IMunicipioService/ObterMunicipioListaPorIdUfResponse")]
        MunicipioListaDto[] ObterMunicipioListaPorIdUf(int idUf);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMunicipioService/ObterMunicipioListaPorSiglaUf", ReplyAction="http://tempuri.org/IMunicipioService/ObterMunicipioListaPorSiglaUfResponse")]
        MunicipioListaDto[] ObterMunicipioListaPorSiglaUf(string siglaUf);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IPerfilService")]
    public interface IPerfilService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPerfilService/ObterPerfilCompletoPorId", ReplyAction="http://tempuri.org/IPerfilService/ObterPerfilCompletoPorIdResponse")]
        PerfilCompletoDto ObterPerfilCompletoPorId(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPerfilService/ObterPerfilCompletoPorSiglaDaUf", ReplyAction="http://tempuri.org/IPerfilService/ObterPerfilCompletoPorSiglaDaUfResponse")]
        PerfilCompletoDto ObterPerfilCompletoPorSiglaDaUf(string siglaUf);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IRevendaService")]
    public interface IRevendaService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRevendaService/SalvarRevenda", ReplyAction="http://tempuri.org/IRevendaService/SalvarRevendaResponse")]
        int SalvarRevenda(RevendaCompletaDto revenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRevendaService/ObterRevendaCompletaPorId", ReplyAction="http://tempuri.org/IRevendaService/ObterRevendaCompletaPorIdResponse")]
        RevendaCompletaDto ObterRevendaCompletaPorId(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRevendaService/ObterRevendaCompletaPorDocumento", ReplyAction="http://tempuri.org/IRevendaService/ObterRevendaCompletaPorDocumentoResponse")]
        RevendaCompletaDto ObterRevendaCompletaPorDocumento(string informacao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRevendaService/VincularSeriaisComARevenda", ReplyAction="http://tempuri.org/IRevendaService/VincularSeriaisComARevendaResponse")]
        void VincularSeriaisComARevenda(RevendaListaDto revendaLista);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRevendaService/ObterRevendaCompletaPorIdSerialRevenda", ReplyAction="http://tempuri.org/IRevendaService/ObterRevendaCompletaPorIdSerialRevendaResponse" +
            "")]
        RevendaCompletaDto ObterRevendaCompletaPorIdSerialRevenda(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRevendaService/DesvincularSerialComARevenda", ReplyAction="http://tempuri.org/IRevendaService/DesvincularSerialComARevendaResponse")]
        void DesvincularSerialComARevenda(string numeroSerial);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.ISerialService")]
    public interface ISerialService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialService/ObterSerialCompletoPorNumeroSerial", ReplyAction="http://tempuri.org/ISerialService/ObterSerialCompletoPorNumeroSerialResponse")]
        SerialCompletoDto ObterSerialCompletoPorNumeroSerial(string numeroSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialService/ObterArquivoCsvDosSeriaisG6Atualizacao", ReplyAction="http://tempuri.org/ISerialService/ObterArquivoCsvDosSeriaisG6AtualizacaoResponse")]
        void ObterArquivoCsvDosSeriaisG6Atualizacao();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialService/ObterArquivoCsvDosSeriaisGerados", ReplyAction="http://tempuri.org/ISerialService/ObterArquivoCsvDosSeriaisGeradosResponse")]
        void ObterArquivoCsvDosSeriaisGerados();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialService/ObterArquivoCsvDosSeriaisAtualizacao", ReplyAction="http://tempuri.org/ISerialService/ObterArquivoCsvDosSeriaisAtualizacaoResponse")]
        void ObterArquivoCsvDosSeriaisAtualizacao(string versao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialService/ObterSerialParaVincular", ReplyAction="http://tempuri.org/ISerialService/ObterSerialParaVincularResponse")]
        SerialListaDto ObterSerialParaVincular(string numeroSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialService/ValidarSerialGravado", ReplyAction="http://tempuri.org/ISerialService/ValidarSerialGravadoResponse")]
        bool ValidarSerialGravado(string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialService/ObterModulosPorNumeroSerial", ReplyAction="http://tempuri.org/ISerialService/ObterModulosPorNumeroSerialResponse")]
        ModulosHabilitacaoDto ObterModulosPorNumeroSerial(string numeroSerial);
    }
}
