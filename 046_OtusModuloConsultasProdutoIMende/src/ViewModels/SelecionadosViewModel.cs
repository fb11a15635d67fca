/*
 * Holds the products picked for an IMendes lookup and, on request, fetches their tax rules in
 * batches. The constructor wraps each product DTO in a ConsultaProdutoIMendes and copies the
 * wrappers into Lista, which the grid binds to. ConsultarRegrasFiscais loads the logged-in company
 * and checks its tax band against its regime. It then confirms the CNPJ's client status and splits
 * Lista into batches. For each batch it posts a SaneamentoGrades request and writes the returned
 * groups onto the matching wrappers. ObterProdutosPodeAtualizar later reads those groups back, and
 * Imprimir plus the report properties at the end serve grid printing.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    /// <summary>
    /// The base class keeps the wrapped product sequence as Dto, while Lista is the bindable copy
    /// that every later step reads and updates.
    /// </summary>
    public class SelecionadosViewModel : ViewModelDtoBase<IEnumerable<ConsultaProdutoIMendes>>, IViewModelImprimirGrid
    {
        private readonly ConsultaIMendesDto _consultaIMendesDto;
        private readonly ApiIMendesService _apiIMendesService;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        /// <summary>
        /// Both update flags start as true. The base receives a Select over
        /// consultaIMendesDto.Produtos, so each enumeration of Dto builds the wrappers from those
        /// DTOs.
        /// </summary>
        public SelecionadosViewModel(
            ConsultaIMendesDto consultaIMendesDto
            , ApiIMendesService apiIMendesService
            , IImpressaoRelatorioService impressaoRelatorioService) : base(consultaIMendesDto.Produtos.Select(x => new ConsultaProdutoIMendes(x)))
        {
            _consultaIMendesDto = consultaIMendesDto;
            _apiIMendesService = apiIMendesService;
            _impressaoRelatorioService = impressaoRelatorioService;
            AtualizarTributacaoFederalEEstadual = true;
            AtualizarTributacaoReformaTributaria = true;
            // Lista holds the wrappers made when Dto is enumerated here. Later StatusProduto,
            // Grupo and SaneamentoGradeGrupo changes are made on these same objects, so the grid
            // shows them.
            Lista = new ObservableCollection<ConsultaProdutoIMendes>(Dto);
        }

        /// <summary>
        /// GetProperty and SetProperty keep the value in the base class and raise change
        /// notification, so replacing the collection rebinds the grid.
        /// </summary>
        public ObservableCollection<ConsultaProdutoIMendes> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public bool AtualizarTributacaoFederalEEstadual
        {
            get { return GetProperty(() => AtualizarTributacaoFederalEEstadual); }
            set { SetProperty(() => AtualizarTributacaoFederalEEstadual, value); }
        }

        public bool AtualizarTributacaoReformaTributaria
        {
            get { return GetProperty(() => AtualizarTributacaoReformaTributaria); }
            set { SetProperty(() => AtualizarTributacaoReformaTributaria, value); }
        }

        /// <summary>
        /// Does nothing when Lista is empty. A bad tax band or a failed status check throws before
        /// any batch is sent. Errors inside a batch are shown, and the loop moves on to the next
        /// batch.
        /// </summary>
        public async Task ConsultarRegrasFiscais(IWService service)
        {
            if (Lista.Any())
            {
                var empresa = service.Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
                // Under a normal regime only bands A and B are accepted; for example, a normal
                // regime with band C throws. If any link in the chain is null, the test is false
                // and nothing is thrown.
                if (empresa?.Juridica?.Emitente?.RegimeTributario?.IsRegimeNormal == true && (empresa.Juridica?.Emitente?.IMendes?.CodigoFaixa != CodigoFaixa.B && empresa.Juridica?.Emitente?.IMendes?.CodigoFaixa != CodigoFaixa.A))
                    throw new Exception("O código da faixa informado no cadastro do emitente não é compatível com o regime tributário");

                var cnpj = empresa.CpfCnpj;
                // A failed status response turns the service's own message into the exception
                // text.
                var imendesResultadoCliente = await _apiIMendesService.GetAsync<StatusCliente>(IMendesGetStatusCliente.Criar().ComCnpj(cnpj));

                if (!imendesResultadoCliente.sucesso)
                    throw new Exception(imendesResultadoCliente.mensagem);

                // Batch size is the configured value capped at 400, and zero or negative values
                // fall back to 100 at the split below. For example, 1000 gives 400, 0 gives 100
                // and 250 stays 250.
                var registroGrandeLinha = DadosSistema.ConfiguracaoDto.Geral.NumeroRegistrosSaneamentoIMendes.Valor;

                if (registroGrandeLinha > 400)
                    registroGrandeLinha = 400;

                // new List copies Lista, so the batches are fixed for the whole loop.
                var listaDividida = HelperList.SplitList(new List<ConsultaProdutoIMendes>(Lista), registroGrandeLinha <= 0 ? 100 : registroGrandeLinha);

                var totalProdutos = Lista.Count;
                int contadorListaProdutos = 0;

                foreach (var produtosSegmentado in listaDividida)
                {
                    // The counter grows only after this line, so the figure counts finished
                    // products. With 250 products in batches of 100 it shows 0%, 40% and 80%; 100%
                    // is never shown before the loader is hidden.
                    int percentual = (int)Math.Round(((double)contadorListaProdutos / (double)totalProdutos) * 100);

                    // The loader is updated through ThreadPrincipal. percentual is declared inside
                    // the loop, so each call captures its own value.
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.MostrarLoader($"Consultando produto na base IMendes... {percentual}% concluído");
                    });

                    contadorListaProdutos += produtosSegmentado.Count;
                    // The code sent is the digits of the barcode when any exist, otherwise the
                    // upper-cased internal code. For example, "789-123" gives "789123", and an
                    // empty barcode with internal code "ab1" gives "AB1". An empty IMendes code is
                    // sent as null.
                    var produtosSaneados = produtosSegmentado.Select(item => Produto.Criar()
                        .ComCodigo(!string.IsNullOrEmpty(HelperString.ApenasNumeros(item.Dto.CodigoBarras))
                            ? HelperString.ApenasNumeros(item.Dto.CodigoBarras)
                            : item.Dto.CodigoInterno
                                .ToUpperInvariant()).ComCodigoIMendes(!string.IsNullOrEmpty(item.Dto.CodigoIMendes)
                            ? item.Dto.CodigoIMendes
                            : null).ComDescricao(item.Dto.Descricao).ComNcm(item.Dto.Ncm)).ToList();

                    try
                    {
                        // The main address UF always comes first, followed by the emitter's extra
                        // UFs; duplicates are kept.
                        var listaUfs = new List<Uf>() { Uf.Criar().ComUf(empresa.EnderecoPrincipal.Municipio.UF.Sigla) };
                        if (empresa.Juridica?.Emitente?.IMendes?.Ufs is not null && empresa.Juridica?.Emitente?.IMendes?.Ufs.Any() == true)
                            listaUfs.AddRange(empresa.Juridica?.Emitente?.IMendes?.Ufs.Select(x => Uf.Criar().ComUf(x.Sigla)));

                        // CnaeCaracTrib.Pf is always included, and the emitter's configured
                        // characteristics are appended after it.
                        var caracteristicasTributarias = new List<CnaeCaracTrib>() { CnaeCaracTrib.Pf };
                        if (empresa.Juridica?.Emitente?.IMendes?.CaracteristicasTributarias is not null && empresa.Juridica?.Emitente?.IMendes?.CaracteristicasTributarias.Any() == true)
                            caracteristicasTributarias.AddRange(empresa.Juridica?.Emitente?.IMendes?.CaracteristicasTributarias);

                        // Regime code 5 is sent as 1, and a missing regime also gives 1. Band
                        // defaults to C and substitute to CalculoMonofasico. A non-empty CNAE on
                        // the consultation takes precedence over the emitter's CNAE. The special
                        // regime is sent only when the emitter has IMendes settings.
                        var saneamentoGrades = SaneamentoGrades.Criar()
                            .ComEmit(Emit.Criar()
                                .ComAmbiente(2)
                                .ComCnpj(HelperString.RemoveCaracteresAlfanumerico(cnpj))
                                .ComCrt(empresa.Juridica?.Emitente?.RegimeTributario.Codigo.Equals(5) == true ? 1 : empresa.Juridica?.Emitente?.RegimeTributario.Codigo ?? 1)
                                .ComRegimeTributario(empresa.Juridica?.Emitente?.IMendes?.CodigoFaixa ?? CodigoFaixa.C)
                                .ComUf(empresa.EnderecoPrincipal?.Municipio?.UF?.Sigla ?? "SC")
                                .ComCnae(HelperString.IsNullOrEmpty(_consultaIMendesDto.Cnae) ? empresa.Juridica?.Emitente?.Cnae : _consultaIMendesDto.Cnae)
                                .ComRegimeEspecial(empresa.Juridica?.Emitente?.IMendes is null ? null : HelperEnum.RetornarDescricaoCurta(empresa.Juridica.Emitente.IMendes.RegimeEspecial))
                                .ComSubstitutoTributario(empresa.Juridica?.Emitente?.IMendes?.SubstitutoDoIcms ?? SubstitutoDoIcms.CalculoMonofasico))
                            .ComPerfil(Perfil.Criar()
                                .ComUfs(listaUfs)
                                .ComCfop(5102)
                                .ComCaracteristicaTributaria(caracteristicasTributarias)
                                .ComFinalidade(_consultaIMendesDto.FinalidadeMercadoria)
                                .ComDestinatarioNoSimplesNacional(false)
                                .ComOrigem(0)
                                .ComSubstitutoTributario(empresa.Juridica?.Emitente?.IMendes?.SubstitutoDoIcms ?? SubstitutoDoIcms.CalculoMonofasico)
                                .ComProduzidaZonaFrancaManaus(_consultaIMendesDto.ProduzidaZonaFrancaManaus ? ProduzidaZonaFrancaManaus.Manterativo : ProduzidaZonaFrancaManaus.Inativar))
                            .ComProdutos(produtosSaneados);

                        RetornoProduto retornoSaneamentoProdutos = await _apiIMendesService.PostAsync(IMendesPostSaneamentoGrades.Criar()
                            .ComSaneamentoGrades(saneamentoGrades), "application/json");

                        // The header check ignores case. Any other message is only shown in a
                        // dialog, and the batch is still processed.
                        if (!retornoSaneamentoProdutos.cabecalho.mensagem.ToLower().Equals("ok"))
                            DialogoFactory.MostrarDialogoConfirma(retornoSaneamentoProdutos.cabecalho.mensagem);

                        // Every product in the batch is first marked RegrasAdicionada and passes
                        // through Selecionado, which ends on the batch's last item. The matching
                        // below then upgrades products with returned rules to RegrasExistente.
                        foreach (var item in produtosSegmentado)
                        {
                            item.StatusProduto = HelperEnum.RetornarDescricao(StatusProduto.RegrasAdicionada);
                            Selecionado = item;
                        }

                        // Only groups that carry rules are applied. Each group is matched by EAN,
                        // then by IMendes code, then optionally by internal code. A product hit by
                        // several passes or groups keeps the last assignment.
                        var grupos = retornoSaneamentoProdutos.grupos.Where(x => x.regras.Any());
                        foreach (var grupo in grupos)
                        {
                            var codigoProdutosBarra = grupo.prodEan;
                            if (HelperObject.IsNotNull(codigoProdutosBarra) && codigoProdutosBarra.Any())
                            {
                                foreach (var codigoProduto in codigoProdutosBarra)
                                {
                                    // Barcode digits are left-padded with zeros to 14 before the
                                    // comparison; for example, "7891234567895" becomes
                                    // "07891234567895". The fallback compares CodigoInterno
                                    // exactly as stored, without upper-casing.
                                    var itens = produtosSegmentado.Where(x => HelperString.PreencherComCaractereEsquerda(HelperString.ApenasNumeros(x.Dto.CodigoBarras), 14, '0').Equals(codigoProduto));
                                    if (!itens.Any()) // procura na lista original, pois no codigo de barra, a IMendes está alterando omo zero a esquerda
                                        itens = produtosSegmentado.Where(x => x.Dto.CodigoInterno.Equals(codigoProduto));

                                    foreach (var item in itens)
                                    {
                                        item.StatusProduto = HelperEnum.RetornarDescricao(StatusProduto.RegrasExistente);
                                        item.Dto.Grupo = grupo;
                                        item.Dto.SaneamentoGradeGrupo = SaneamentoGradeGrupoProjections.ProjectedAsDto(grupo);
                                    }
                                }
                            }

                            // The same variable is reused for the returned IMendes codes, which
                            // are matched against each wrapper's CodigoIMendes.
                            codigoProdutosBarra = grupo.prodCodImendes;
                            if (HelperObject.IsNotNull(codigoProdutosBarra) && codigoProdutosBarra.Any())
                            {
                                foreach (var codigoProduto in codigoProdutosBarra)
                                {
                                    var item = produtosSegmentado.Where(x => x.Dto.CodigoIMendes.Equals(codigoProduto));
                                    if (item.Any())
                                    {
                                        foreach (var data in item)
                                        {
                                            data.StatusProduto = HelperEnum.RetornarDescricao(StatusProduto.RegrasExistente);
                                            data.Dto.Grupo = grupo;
                                            data.Dto.SaneamentoGradeGrupo = SaneamentoGradeGrupoProjections.ProjectedAsDto(grupo);
                                        }
                                    }
                                }
                            }

                            // The internal-code pass runs only when the consultation asks to
                            // process products without a barcode.
                            if (_consultaIMendesDto.SanearProdutosSemCodigoBarras)
                            {
                                codigoProdutosBarra = grupo.prodCodInterno;
                                if (HelperObject.IsNotNull(codigoProdutosBarra) && codigoProdutosBarra.Any())
                                {
                                    foreach (var codigoProduto in codigoProdutosBarra)
                                    {
                                        var item = produtosSegmentado.Where(x => x.Dto.CodigoInterno.Equals(codigoProduto));
                                        if (item.Any())
                                        {
                                            foreach (var data in item)
                                            {
                                                data.StatusProduto = HelperEnum.RetornarDescricao(StatusProduto.RegrasExistente);
                                                data.Dto.Grupo = grupo;
                                                data.Dto.SaneamentoGradeGrupo = SaneamentoGradeGrupoProjections.ProjectedAsDto(grupo);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (BadRequestException ex)
                    {
                        // Both handlers show the error and let the loop continue. Earlier batches
                        // keep their results, and this batch keeps whatever was written before the
                        // failure.
                        HelperException.ShowLastException(ex);
                    }
                    catch (Exception ex)
                    {
                        HelperException.ShowLastException(ex);
                    }
                }

                // Runs once after the last batch. The early throws above happen before any loader
                // is shown.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        /// <summary>
        /// Results are written straight onto the wrapped DTOs in Lista, and this override does
        /// nothing.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        /// <summary>
        /// Validation never blocks this view model.
        /// </summary>
        public override bool Valido => true;

        /// <summary>
        /// Set during batch processing as each product is marked.
        /// </summary>
        public ConsultaProdutoIMendes Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Returns DTOs whose SaneamentoGradeGrupo is not of type SaneamentoGradeGrupoDtoNull.
        /// ConsultarRegrasFiscais assigns a projected group to each matched product.
        /// </summary>
        public IEnumerable<ConsultaProdutoIMendesDto> ObterProdutosPodeAtualizar() => Lista.Where(x => HelperObject.IsNot<SaneamentoGradeGrupoDtoNull>(x.Dto.SaneamentoGradeGrupo)).Select(y => y.Dto);

        /// <summary>
        /// Passes this view model as the report source. An argument that is not a FrameworkElement
        /// is passed on as null.
        /// </summary>
        public void Imprimir(object obj)
        {
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as System.Windows.FrameworkElement);
        }

        /// <summary>
        /// Lista is cleared after the base disposal, which drops the grid's references to the
        /// wrappers.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Lista = null;
        }

        /// <summary>
        /// This property and the three below supply the print settings: fixed title, empty
        /// subtitle, portrait layout and the report tag.
        /// </summary>
        public string TituloRelatorio => "Produtos consultados";

        public string SubTituloRelatorio => string.Empty;

        public bool Retrato => true;

        public string TagProperty => "ProdutosConsultados";
    }
}
