namespace MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HabilitacaoServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IHabilitacaoService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IHabilitacaoService {
        public HabilitacaoServiceClient() {
        }
        
        public HabilitacaoServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HabilitacaoServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HabilitacaoServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HabilitacaoServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MelriRa.Application.Dtos.Common.DashboardDto ObterDadosDashboard() {
            return base.Channel.ObterDadosDashboard();
        }
        
        public MelriRa.Application.Dtos.Common.SistemasPorRamoDetalhadoDto[] ObterRelatorioSistemasPorRamoDetalhado(int nivelDetalhamento) {
            return base.Channel.ObterRelatorioSistemasPorRamoDetalhado(nivelDetalhamento);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoResumoDto[] ObterSistemasG5NaoAtualizadosParaG6PorCnpjRevenda(string cnpjRevenda) {
            return base.Channel.ObterSistemasG5NaoAtualizadosParaG6PorCnpjRevenda(cnpjRevenda);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto ObterHabilitacaoCompletaPorId(int id) {
            return base.Channel.ObterHabilitacaoCompletaPorId(id);
        }
        
        public int SalvarHabilitacao(MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto habilitacaoCompletaDto) {
            return base.Channel.SalvarHabilitacao(habilitacaoCompletaDto);
        }
        
        public void AlterarCnpjERazaoSocial(string cnpj, string razao, string serial) {
            base.Channel.AlterarCnpjERazaoSocial(cnpj, razao, serial);
        }
        
        public void SalvarHabilitacaoRefatorado(MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto habilitacao, bool viaCliente, string nomeMunicipio, string uf, string serial) {
            base.Channel.SalvarHabilitacaoRefatorado(habilitacao, viaCliente, nomeMunicipio, uf, serial);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto ObterHabilitacaoCompletaPorNumeroSerialECodigoValidacao(MelriRa.Application.Dtos.Common.SerialComCodigoDeSegurancaDto serial) {
            return base.Channel.ObterHabilitacaoCompletaPorNumeroSerialECodigoValidacao(serial);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto ObterHabilitacaoMatrizFilial(MelriRa.Application.Dtos.Common.SerialComCodigoDeSegurancaDto serial) {
            return base.Channel.ObterHabilitacaoMatrizFilial(serial);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto[] ObterListaHabilitacaoCompletaPorCnpjClienteFinal(string cnpjCliente) {
            return base.Channel.ObterListaHabilitacaoCompletaPorCnpjClienteFinal(cnpjCliente);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto[] ObterListaHabilitacaoCompletaPorCnpjRevenda(string cnpjRevenda) {
            return base.Channel.ObterListaHabilitacaoCompletaPorCnpjRevenda(cnpjRevenda);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoResumoDto[] ObterListaHabilitacaoResumoPorCnpjRevenda(string cnpjRevenda) {
            return base.Channel.ObterListaHabilitacaoResumoPorCnpjRevenda(cnpjRevenda);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoResumoDto[] ObterListaHabilitacaoResumoPorCnpjRevendaSimplificado(string cnpjRevenda) {
            return base.Channel.ObterListaHabilitacaoResumoPorCnpjRevendaSimplificado(cnpjRevenda);
        }
        
        public MelriRa.Application.Dtos.Common.ResumoHabilitadoPeriodoDto ObterSistemasHabilitadosPorPeriodo(string dataInicial, string dataFinal) {
            return base.Channel.ObterSistemasHabilitadosPorPeriodo(dataInicial, dataFinal);
        }
        
        public MelriRa.Application.Dtos.Common.ResumoSerialDto ObterResumoSerialPorNumeroSerial(string numeroSerial) {
            return base.Channel.ObterResumoSerialPorNumeroSerial(numeroSerial);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoResumoDto[] ObterListaHabilitacaoResumoPorCnpjClienteFinal(string cnpjClienteFinal) {
            return base.Channel.ObterListaHabilitacaoResumoPorCnpjClienteFinal(cnpjClienteFinal);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto ObterHabilitacaoCompletaPorNumeroSerial(string numeroSerial) {
            return base.Channel.ObterHabilitacaoCompletaPorNumeroSerial(numeroSerial);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoListaDto[] PesquisarHabilitacaoPorRazaoSocialDocumentoNumeroSerial(string informacao) {
            return base.Channel.PesquisarHabilitacaoPorRazaoSocialDocumentoNumeroSerial(informacao);
        }
        
        public string GerarContraChave(string chave, bool revalidacaoSolicitadaPeloCliente) {
            return base.Channel.GerarContraChave(chave, revalidacaoSolicitadaPeloCliente);
        }
        
        public string RetornarXml(MelriRa.Application.Dtos.Common.HabilitacaoXmlDto habilitarCompletoDto) {
            return base.Channel.RetornarXml(habilitarCompletoDto);
        }
        
        public string[] GerarNovosSeriais(SerialSistema serialSistema, SerialSistema sistemaOrigem, int quantidade, string versao, bool atualizacao) {
            return base.Channel.GerarNovosSeriais(serialSistema, sistemaOrigem, quantidade, versao, atualizacao);
        }
        
        public string[] ObterRegistrosBlacklist() {
            return base.Channel.ObterRegistrosBlacklist();
        }
        
        public string[] ExportarBlacklist() {
            return base.Channel.ExportarBlacklist();
        }
        
        public string ObterXmlAtualizado(string serial) {
            return base.Channel.ObterXmlAtualizado(serial);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoListaDto[] ObterHabilitacaoListaPorIdRevenda(int id) {
            return base.Channel.ObterHabilitacaoListaPorIdRevenda(id);
        }
        
        public string RequisitarHabilitacao(MelriRa.Application.Dtos.Common.RequisicaoCompletaDto requisicaoCompleta) {
            return base.Channel.RequisitarHabilitacao(requisicaoCompleta);
        }
        
        public string RetornarCodigoDeSeguranca(string numeroSerial) {
            return base.Channel.RetornarCodigoDeSeguranca(numeroSerial);
        }
        
        public bool AdicionarLicencas(int idHabilitacao, int quantidade, string numeroNota) {
            return base.Channel.AdicionarLicencas(idHabilitacao, quantidade, numeroNota);
        }
        
        public bool AlterarVersaoSistema(string serial, SerialSistema sistema, string justificativa, string nomeUsuario) {
            return base.Channel.AlterarVersaoSistema(serial, sistema, justificativa, nomeUsuario);
        }
        
        public bool CancelarSistema(string numeroSerial, string motivo, string justificativa) {
            return base.Channel.CancelarSistema(numeroSerial, motivo, justificativa);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoResumoQuantidadeDto ObterHabilitacaoResumoQuantidadePorCnpjRevenda(string cnpjRevenda) {
            return base.Channel.ObterHabilitacaoResumoQuantidadePorCnpjRevenda(cnpjRevenda);
        }
        
        public MelriRa.Application.Dtos.Common.SerialCompletoDto[] ObterUltimosSeriais(int quantidade) {
            return base.Channel.ObterUltimosSeriais(quantidade);
        }
        
        public string GerarSerialFullOnline(string sistema, int quantidade, int idRevenda) {
            return base.Channel.GerarSerialFullOnline(sistema, quantidade, idRevenda);
        }
        
        public string GerarSerialAtualizacaoOnline(string sistemaDestino, int quantidade, int idRevenda, string sistemaOrigem) {
            return base.Channel.GerarSerialAtualizacaoOnline(sistemaDestino, quantidade, idRevenda, sistemaOrigem);
        }
        
        public void SetarG5ComoNaoAtualizado(string serialG5) {
            base.Channel.SetarG5ComoNaoAtualizado(serialG5);
        }
        
        public void AdicionarModulosNoSerial(string serial, MelriRa.Application.Dtos.Common.ModuloCompletoDto[] modulos) {
            base.Channel.AdicionarModulosNoSerial(serial, modulos);
        }
        
        public void AlterarAtualizacaoParaCopiaFull(bool isCopiaFull, string numeroSerial) {
            base.Channel.AlterarAtualizacaoParaCopiaFull(isCopiaFull, numeroSerial);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MunicipioServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IMunicipioService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IMunicipioService {
        public MunicipioServiceClient() {
        }
        
        public MunicipioServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MunicipioServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MunicipioServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MunicipioServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MelriRa.Application.Dtos.Common.MunicipioCompletoDto ObterMunicipioCompletoPorNome(string descricaoMunicipio, string descricaoUf) {
            return base.Channel.ObterMunicipioCompletoPorNome(descricaoMunicipio, descricaoUf);
        }
        
        public MelriRa.Application.Dtos.Common.MunicipioCompletoDto ObterMunicipioCompletoPorNomeESiglaUf(string nomeMunicipio, string siglaUf) {
            return base.Channel.ObterMunicipioCompletoPorNomeESiglaUf(nomeMunicipio, siglaUf);
        }
        
        public MelriRa.Application.Dtos.Common.MunicipioCompletoDto ObterMunicipioCompletoPorId(int id) {
            return base.Channel.ObterMunicipioCompletoPorId(id);
        }
        
        public MelriRa.Application.Dtos.Common.MunicipioListaDto[] ObterMunicipioListaPorIdUf(int idUf) {
            return base.Channel.ObterMunicipioListaPorIdUf(idUf);
        }
        
        public MelriRa.Application.Dtos.Common.MunicipioListaDto[] ObterMunicipioListaPorSiglaUf(string siglaUf) {
            return base.Channel.ObterMunicipioListaPorSiglaUf(siglaUf);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PerfilServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IPerfilService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IPerfilService {
        public PerfilServiceClient() {
        }
        
        public PerfilServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PerfilServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PerfilServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PerfilServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MelriRa.Application.Dtos.Common.PerfilCompletoDto ObterPerfilCompletoPorId(int id) {
            return base.Channel.ObterPerfilCompletoPorId(id);
        }
        
        public MelriRa.Application.Dtos.Common.PerfilCompletoDto ObterPerfilCompletoPorSiglaDaUf(string siglaUf) {
            return base.Channel.ObterPerfilCompletoPorSiglaDaUf(siglaUf);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RevendaServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IRevendaService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IRevendaService {
        public RevendaServiceClient() {
        }
        
        public RevendaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RevendaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RevendaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RevendaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int SalvarRevenda(MelriRa.Application.Dtos.Common.RevendaCompletaDto revenda) {
            return base.Channel.SalvarRevenda(revenda);
        }
        
        public MelriRa.Application.Dtos.Common.RevendaCompletaDto ObterRevendaCompletaPorId(int id) {
            return base.Channel.ObterRevendaCompletaPorId(id);
        }
        
        public MelriRa.Application.Dtos.Common.RevendaCompletaDto ObterRevendaCompletaPorDocumento(string informacao) {
            return base.Channel.ObterRevendaCompletaPorDocumento(informacao);
        }
        
        public void VincularSeriaisComARevenda(MelriRa.Application.Dtos.Common.RevendaListaDto revendaLista) {
            base.Channel.VincularSeriaisComARevenda(revendaLista);
        }
        
        public MelriRa.Application.Dtos.Common.RevendaCompletaDto ObterRevendaCompletaPorIdSerialRevenda(int id) {
            return base.Channel.ObterRevendaCompletaPorIdSerialRevenda(id);
        }
        
        public void DesvincularSerialComARevenda(string numeroSerial) {
            base.Channel.DesvincularSerialComARevenda(numeroSerial);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SerialServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.ISerialService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.ISerialService {
        public SerialServiceClient() {
        }
        
        public SerialServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SerialServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SerialServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SerialServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MelriRa.Application.Dtos.Common.SerialCompletoDto ObterSerialCompletoPorNumeroSerial(string numeroSerial) {
            return base.Channel.ObterSerialCompletoPorNumeroSerial(numeroSerial);
        }
        
        public void ObterArquivoCsvDosSeriaisG6Atualizacao() {
            base.Channel.ObterArquivoCsvDosSeriaisG6Atualizacao();
        }
        
        public void ObterArquivoCsvDosSeriaisGerados() {
            base.Channel.ObterArquivoCsvDosSeriaisGerados();
        }
        
        public void ObterArquivoCsvDosSeriaisAtualizacao(string versao) {
            base.Channel.ObterArquivoCsvDosSeriaisAtualizacao(versao);
        }
        
        public MelriRa.Application.Dtos.Common.SerialListaDto ObterSerialParaVincular(string numeroSerial) {
            return base.Channel.ObterSerialParaVincular(numeroSerial);
        }
        
        public bool ValidarSerialGravado(string serial) {
            return base.Channel.ValidarSerialGravado(serial);
        }
        
        public MelriRa.Application.Dtos.Common.ModulosHabilitacaoDto ObterModulosPorNumeroSerial(string numeroSerial) {
            return base.Channel.ObterModulosPorNumeroSerial(numeroSerial);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ValidacaoPafServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IValidacaoPafService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IValidacaoPafService {
        public ValidacaoPafServiceClient() {
        }
        
        public ValidacaoPafServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ValidacaoPafServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValidacaoPafServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValidacaoPafServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MelriRa.Application.Dtos.Common.ValidacaoPafCompletaDto ObterValidacaoPafCompletaPorIdUf(int idUf) {
            return base.Channel.ObterValidacaoPafCompletaPorIdUf(idUf);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UfServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IUfService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IUfService {
        public UfServiceClient() {
        }
        
        public UfServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UfServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UfServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UfServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MelriRa.Application.Dtos.Common.UfCompletoDto[] ObterTodasAsUfs() {
            return base.Channel.ObterTodasAsUfs();
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SerialRevendaServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.ISerialRevendaService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.ISerialRevendaService {
        public SerialRevendaServiceClient() {
        }
        
        public SerialRevendaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SerialRevendaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SerialRevendaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SerialRevendaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public MelriRa.Application.Dtos.Common.SerialRevendaCompletoDto ObterSerialRevendaCompletoPorNumeroSerial(string numeroSerial) {
            return base.Channel.ObterSerialRevendaCompletoPorNumeroSerial(numeroSerial);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HabilitacaoG4ServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IHabilitacaoG4Service>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IHabilitacaoG4Service {
        public HabilitacaoG4ServiceClient() {
        }
        
        public HabilitacaoG4ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HabilitacaoG4ServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HabilitacaoG4ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HabilitacaoG4ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string ProcessarHabilitacaoPeloDocumentoDoUsuario(string documentoRevenda, string documento, string nomeUsuario, SerialSistema sistema, string versao) {
            return base.Channel.ProcessarHabilitacaoPeloDocumentoDoUsuario(documentoRevenda, documento, nomeUsuario, sistema, versao);
        }
        
        public string RetornarNomeUsuarioHabilitacaoG4PorDocumento(string documento) {
            return base.Channel.RetornarNomeUsuarioHabilitacaoG4PorDocumento(documento);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoG4ResumoDto[] ObterSistemasNaoAtualizadosParaG5EG6PorCnpjRevenda(string cnpjRevenda) {
            return base.Channel.ObterSistemasNaoAtualizadosParaG5EG6PorCnpjRevenda(cnpjRevenda);
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AuditoriaServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IAuditoriaService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IAuditoriaService {
        public AuditoriaServiceClient() {
        }
        
        public AuditoriaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AuditoriaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuditoriaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuditoriaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int SalvarAuditoria(MelriRa.Application.Dtos.Common.AuditoriaCompletaDto auditoriaCompletaDto) {
            return base.Channel.SalvarAuditoria(auditoriaCompletaDto);
        }
        
        public MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto[] ObterSeriaisComRevalidacaoPendente() {
            return base.Channel.ObterSeriaisComRevalidacaoPendente();
        }
        
        public void LimparMemoria() {
            base.Channel.LimparMemoria();
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HabilitacaoSiteServiceClient : System.ServiceModel.ClientBase<MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IHabilitacaoSiteService>, MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao.IHabilitacaoSiteService {
        public HabilitacaoSiteServiceClient() {
        }
        
        public HabilitacaoSiteServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HabilitacaoSiteServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HabilitacaoSiteServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HabilitacaoSiteServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GerarSerialAdquiridoPeloSite(string documentoRevenda, string sistemaOrigem, string sistemaDestino, string atualizacao) {
            return base.Channel.GerarSerialAdquiridoPeloSite(documentoRevenda, sistemaOrigem, sistemaDestino, atualizacao);
        }
        
        public string ObterSerialExisteESistema(string serial) {
            return base.Channel.ObterSerialExisteESistema(serial);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EcfTipo.Modelos", Namespace="http://schemas.datacontract.org/2004/07/FrameworkEcfZenrizo.Types")]
    public enum EcfTipoModelos : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP2000 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP2100 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP3000 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP4000 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP4200 = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP6000 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MP7000 = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FITLOGGERII = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QUICK = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MT100 = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMT81FBII = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMT81FBIII = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMT88FBII = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMT88FBIII = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMT800F = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMH6000FBII = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMH6000FBIII = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMT900F = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FS600 = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FS700 = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MACH = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MACH2 = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FS800I = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MFDFIT1E = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KFISCAL = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        X5 = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ST100 = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ST120 = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ST200 = 29,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IAuditoriaService")]
    public interface IAuditoriaService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuditoriaService/SalvarAuditoria", ReplyAction="http://tempuri.org/IAuditoriaService/SalvarAuditoriaResponse")]
        int SalvarAuditoria(MelriRa.Application.Dtos.Common.AuditoriaCompletaDto auditoriaCompletaDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuditoriaService/ObterSeriaisComRevalidacaoPendente", ReplyAction="http://tempuri.org/IAuditoriaService/ObterSeriaisComRevalidacaoPendenteRespon" +
            "se")]
        MelriRa.Application.Dtos.Common.HabilitacaoCompletaDto[] ObterSeriaisComRevalidacaoPendente();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuditoriaService/LimparMemoria", ReplyAction="http://tempuri.org/IAuditoriaService/LimparMemoriaResponse")]
        void LimparMemoria();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IClienteRevendaService")]
    public interface IClienteRevendaService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClienteRevendaService/SalvarClienteRevenda", ReplyAction="http://tempuri.org/IClienteRevendaService/SalvarClienteRevendaResponse")]
        int SalvarClienteRevenda(MelriRa.Application.Dtos.Common.ClienteRevendaCompletoDto clienteRevenda);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClienteRevendaService/ObterClienteRevendaCompletoPorId", ReplyAction="http://tempuri.org/IClienteRevendaService/ObterClienteRevendaCompletoPorIdResponse" +
            "")]
        MelriRa.Application.Dtos.Common.ClienteRevendaCompletoDto ObterClienteRevendaCompletoPorId(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClienteRevendaService/ObterClienteRevendaCompletoPorDocument" +
            "o", ReplyAction="http://tempuri.org/IClienteRevendaService/ObterClienteRevendaCompletoPorDocument" +
            "oResponse")]
        MelriRa.Application.Dtos.Common.ClienteRevendaCompletoDto ObterClienteRevendaCompletoPorDocumento(string informacao);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IHabilitacaoG4Service")]
    public interface IHabilitacaoG4Service {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoG4Service/ProcessarHabilitacaoPeloDocumentoDoUsuari" +
            "o", ReplyAction="http://tempuri.org/IHabilitacaoG4Service/ProcessarHabilitacaoPeloDocumentoDoUsuari" +
            "oResponse")]
        string ProcessarHabilitacaoPeloDocumentoDoUsuario(string documentoRevenda, string documento, string nomeUsuario, SerialSistema sistema, string versao);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoG4Service/RetornarNomeUsuarioHabilitacaoG4PorDocum" +
            "ento", ReplyAction="http://tempuri.org/IHabilitacaoG4Service/RetornarNomeUsuarioHabilitacaoG4PorDocum" +
            "entoResponse")]
        string RetornarNomeUsuarioHabilitacaoG4PorDocumento(string documento);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHabilitacaoG4Service/ObterSistemasNaoAtualizadosParaG5EG6PorCn" +
            "pjRevenda", ReplyAction="http://tempuri.org/IHabilitacaoG4Service/ObterSistemasNaoAtualizadosParaG5EG6PorCn" +
            "pjRevendaResponse")]
        MelriRa.Application.Dtos.Common.HabilitacaoG4ResumoDto[] ObterSistemasNaoAtualizadosParaG5EG6PorCnpjRevenda(string cnpjRevenda);
    }
}
