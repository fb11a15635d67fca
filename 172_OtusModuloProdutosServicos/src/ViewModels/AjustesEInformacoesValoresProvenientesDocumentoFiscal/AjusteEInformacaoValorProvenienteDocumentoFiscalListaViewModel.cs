/*
 * List screen for fiscal value adjustment records. ListaEntity does the work, and this class gives
 * it the session, the providers of active and inactive records, and the names of the add and
 * update views. All of these are typed by the DTO, the item view model and the module service.
 */
using System.Linq.Expressions;
using Otus.Modulo.ProdutosServicos.Services;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalListaViewModel : ListaEntity<AjusteEInformacaoValorProvenienteDocumentoFiscalDto,AjusteEInformacaoValorProvenienteDocumentoFiscalViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IAjusteEInformacaoValorProvenienteDocumentoFiscalModuleService, ProdutoServico>
    {
        public AjusteEInformacaoValorProvenienteDocumentoFiscalListaViewModel(ISessao sessao, IEntityAtivos<AjusteEInformacaoValorProvenienteDocumentoFiscalDto,MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IAjusteEInformacaoValorProvenienteDocumentoFiscalModuleService> ativos, IEntityInativos<AjusteEInformacaoValorProvenienteDocumentoFiscalDto,MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IAjusteEInformacaoValorProvenienteDocumentoFiscalModuleService> inativos)
            : base(sessao, "AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAdicionarView", "AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAtualizarView", ativos, inativos)
        {
        }
    }
}
