/*
 * Builds a cash-register panel that takes a date range, fetches a per-tender totalization from a
 * remote service and sends it to the emitter as printable text lines. F2 is enabled only while the
 * start date is not after the end date. It runs ObterRelatorio, which looks up the logged user and
 * calls the service with the dates, the user id and an origin code from ObterOrigem. Then, on the
 * UI context, it hides the loader and either shows the error or formats and prints the lines.
 * ObterLinhasTotalizacaoPorEspecie picks a 32- or 40-column layout and lists tender totals, card
 * totals by brand and instalments, and card totals by instalments alone.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

#endregion

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoPorEspecie : PainelInteracao<PainelTotalizacaoPorEspecie>
    {
        private readonly IEmissorService _emissorService;
        private readonly Seletor<IPainel> _seletor;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IWService _service;
        /// <summary>
        /// Start date, defaulting to today at midnight; it is inserted first in Campos.
        /// </summary>
        private readonly ItemInteracaoDataFocusable _dataInicial;
        /// <summary>
        /// End date, defaulting to the current time; the query passes it through ToFinalDia while
        /// the printed header shows only its date part.
        /// </summary>
        private readonly ItemInteracaoData _dataFinal;

        /// <summary>
        /// Leaves the services and both date items unassigned; only the other constructor builds
        /// the date fields.
        /// </summary>
        public PainelTotalizacaoPorEspecie()
        {
        }
        public PainelTotalizacaoPorEspecie(IUsuarioRepositoryRead usuarioRepositoryRead, IWService service,
                                                IEmissorService emissorService, Seletor<IPainel> seletor) : base(seletor)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _service = service;
            _emissorService = emissorService;
            _seletor = seletor;

            _dataInicial = ItemInteracaoDataFocusable.Criar().ComDescricao("Data inicial").ComValor(DateTime.Today).Build();
            _dataFinal = ItemInteracaoData.Criar().ComDescricao("Data final").ComValor(DateTime.Now).Build();

            // Inserting at positions 0 and 1 keeps the two dates ahead of any fields already in
            // Campos, in start-then-end order.
            Campos.Insert(0, _dataInicial);
            Campos.Insert(1, _dataFinal);
        }

        public override string Titulo { get { return "Visualizar totalização por espécie"; } }
        public override string DescricaoDoBotao { get { return "Visualizar"; } }
    
        protected override void F2Method()
        {
            ObterRelatorio();
        }

        /// <summary>
        /// Errors from the service task are handled in the continuation; anything thrown before the
        /// await, such as in the user lookup, is not routed through that branch.
        /// </summary>
        private async void ObterRelatorio()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The user is resolved by the session's user name; its Id is sent to the service and
            // its Nome is printed as operator.
            var usuario = _usuarioRepositoryRead.PorNome(DadosSistema.NomeUsuario);
            // The continuation is scheduled on the current synchronization context, so hiding the
            // loader, showing errors, printing and panel navigation run on the thread that started
            // the report.
            await _service.Canal<IMovimentacaoSaidaRelatorioModuleService, Task<ResumoTotalizacaoEspecieDto>>(
                                            service => service.TotalizacaoPorEspecie(_dataInicial.Valor, 
                                                                                        _dataFinal.Valor.ToFinalDia(), 
                                                                                        usuario.Id.ToString(), ObterOrigem(), 2, false, null))
                .ContinueWith(task =>
                {
                    // The loader is hidden first, so it closes whether the call failed or
                    // succeeded.
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception, "", false, false);
                    }
                    else
                    {
                        // task.Result is read only on the non-faulted path; the formatted lines go
                        // to the emitter for printing.
                        _emissorService.ImprimirTotalizacaoPorEspecie(ObterLinhasTotalizacaoPorEspecie(task.Result, usuario));
                    }

                    // Runs after either branch, so the panel stack is reset even when the report
                    // failed.
                    _seletor.VoltarTudo();
                }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskContinuationOptions.None, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Maps the emitter's movement type to an origin code: GerencialTef and RegistroVenda map
        /// to their EnumOrigemRegistro values, type 15 is forwarded as 15, and anything else falls
        /// back to Venda.
        /// </summary>
        private int ObterOrigem()
        {
            switch (_emissorService.Tipo)
            {
                case TipoMovimentacao.GerencialTef:
                    return (int) EnumOrigemRegistro.GerencialTef;
                case TipoMovimentacao.RegistroVenda:
                    return (int) EnumOrigemRegistro.RegistroVenda;
                case (TipoMovimentacao) 15:
                    return 15;
                default:
                    return (int) EnumOrigemRegistro.Venda;
            }
        }

        /// <summary>
        /// Both layouts build the same sections in the same order; only column widths, separator
        /// lengths, section-title wording and the Origem description differ.
        /// </summary>
        protected IEnumerable<string> ObterLinhasTotalizacaoPorEspecie(ResumoTotalizacaoEspecieDto resumo,
                                                                          UsuarioBase usuario)
        {
            List<string> retorno;

            // The 32-column layout applies only to a small roll on an emitter that is not an ECF
            // service; every other combination uses 40 columns.
            if (DadosSistema.TamanhoBobina == TamanhoBobina.Pequeno && _emissorService.IsNot<IEcfService>())
            {
                retorno = new List<string>()
                        {
                            //cabecalho
                            DadosSistema.EmpresaLogada.Nome,
                            DadosSistema.EmpresaLogada.CpfCnpjFormatado,
                            "".PadRight(32, '='),
                            "Totalização por espécie",
                            String.Format("De {0:d} até {1:d}", _dataInicial.Valor, _dataFinal.Valor),
                            "Origem: " + _emissorService.Tipo.RetornarDescricaoCurta(),
                            "Situação: Concluído",
                            String.Format("Operador: {0}", usuario.Nome),
                            "".PadRight(32, ' '),
                            "Espécie".PadRight(26, ' ') + "Valor",
                            "".PadRight(32, '='),
                        };
                // Entries are grouped by code and description and sorted by description. Each
                // group line pads the name to 23 and right-aligns the summed value in 8 columns,
                // e.g. Dinheiro with 100 and 50.5 gives 'Dinheiro', 15 spaces and '  150.50', 31
                // characters. Names longer than 23 are not cut, so such lines grow wider.
                foreach (var resumoLista in resumo.Lista.GroupBy(x => new { x.Codigo, x.Descricao})
                                                        .OrderBy(x => x.Key.Descricao))
                {
                    retorno.Add(resumoLista.Key.Descricao.PadRight(23, ' ') +
                                $"{resumoLista.Sum(x => x.Valor),8:0.00}");
                    // Only entries with a brand description get sub-lines, one per entry rather
                    // than summed per brand, with the brand right-aligned in 15 columns.
                    foreach (var registroVendaTotalizacaoEspecieDto in resumoLista.Where(x => !String.IsNullOrWhiteSpace(x.DescricaoBandeira)))
                    {
                        retorno.Add($"{registroVendaTotalizacaoEspecieDto.DescricaoBandeira.PadLeft(15, ' ')} {registroVendaTotalizacaoEspecieDto.Valor,8:0.00}");
                    }
                    retorno.Add("".PadRight(32, '-'));
                }
                // Totals use the c2 currency format of the current culture and are right-aligned
                // to the full width.
                retorno.Add($"Total {resumo.Lista.Sum(x => x.Valor):c2}".PadLeft(32, ' '));
                retorno.Add($"Número documentos emitidos {resumo.Lista.Sum(x => x.Quantidade)}".PadLeft(32, ' '));
                retorno.Add("".PadRight(32, ' '));
                retorno.Add("".PadRight(32, '='));
                retorno.Add($"Resumo por parc. em cartão");
                // Card entries are grouped by brand, debit flag and instalment count. Debit shows
                // the brand alone, credit with 0 instalments shows '1x', and other credit shows
                // the count, e.g. credit Visa with 3 gives 'Visa 3x'. Credit with 0 and with 1
                // instalment stay separate groups even though both print '1x'.
                foreach (var resumoLista in resumo.ListaCartoes.GroupBy(x => new { x.DescricaoBandeira, x.Debito, x.NumeroParcelas})
                                                    .OrderBy(x => x.Key.DescricaoBandeira))
                {
                    var complemento = resumoLista.Key.Debito
                                          ? $"{resumoLista.Key.DescricaoBandeira}"
                                          : (!resumoLista.Key.Debito && resumoLista.Key.NumeroParcelas == 0)
                                                ? $"{resumoLista.Key.DescricaoBandeira} 1x"
                                                : $"{resumoLista.Key.DescricaoBandeira} {resumoLista.Key.NumeroParcelas}x";

                    retorno.Add($"{complemento}".PadRight(24, ' ') +
                                $"{resumoLista.Sum(x => x.Valor),8:0.00}");
                }
                retorno.Add($"Total {resumo.ListaCartoes.Sum(x => x.Valor):c2}".PadLeft(32, ' '));
                retorno.Add("".PadRight(32, ' '));
                retorno.Add("".PadRight(32, '='));
                retorno.Add($"Totalização parc. em cartão");
                // Here the brand is ignored. Ordering by Debito puts credit groups before the
                // debit one, since false sorts first, and OrderBy keeps first-appearance order
                // among the credit groups.
                foreach (var resumoLista in resumo.ListaCartoes.GroupBy(x => new { x.Debito, x.NumeroParcelas})
                                                    .OrderBy(x => x.Key.Debito))
                {
                    var complemento = resumoLista.Key.Debito ? "Débito" : (!resumoLista.Key.Debito && resumoLista.Key.NumeroParcelas == 0)
                                                ? "1x" : $"{resumoLista.Key.NumeroParcelas}x";

                    retorno.Add($"{complemento}".PadRight(24, ' ') +
                                $"{resumoLista.Sum(x => x.Valor),8:0.00}");
                }
                retorno.Add($"Total {resumo.ListaCartoes.Sum(x => x.Valor):c2}".PadLeft(32, ' '));

            }
            else
            {
                // Wide layout: descriptions pad to 32 and brand sub-lines to 23, so the 8-column
                // values end at column 40 and 32 respectively; Origem uses the long description.
                retorno = new List<string>()
                        {
                            //cabecalho
                            DadosSistema.EmpresaLogada.Nome,
                            DadosSistema.EmpresaLogada.CpfCnpjFormatado,
                            "".PadRight(40, '='),
                            "Totalização por espécie",
                            String.Format("De {0:d} até {1:d}", _dataInicial.Valor, _dataFinal.Valor),
                            "Origem: " + _emissorService.Tipo.RetornarDescricao(),
                            "Situação: Concluído",
                            String.Format("Operador: {0}", usuario.Nome),
                            "".PadRight(40, ' '),
                            "Espécie".PadRight(34, ' ') + "Valor",
                            "".PadRight(40, '='),
                        };
                foreach (var resumoLista in resumo.Lista.GroupBy(x => new { x.Codigo, x.Descricao })
                                                        .OrderBy(x => x.Key.Descricao))
                {
                    retorno.Add(resumoLista.Key.Descricao.PadRight(32, ' ') +
                                $"{resumoLista.Sum(x => x.Valor),8:0.00}");
                    foreach (var registroVendaTotalizacaoEspecieDto in resumoLista.Where(x => !String.IsNullOrWhiteSpace(x.DescricaoBandeira)))
                    {
                        retorno.Add($"{registroVendaTotalizacaoEspecieDto.DescricaoBandeira.PadLeft(23, ' ')} {registroVendaTotalizacaoEspecieDto.Valor,8:0.00}");
                    }
                    retorno.Add("".PadRight(40, '-'));
                }
                retorno.Add($"Total {resumo.Lista.Sum(x => x.Valor):c2}".PadLeft(40, ' '));
                retorno.Add($"Número documentos emitidos {resumo.Lista.Sum(x => x.Quantidade)}".PadLeft(40, ' '));
                retorno.Add("".PadRight(40, ' '));
                retorno.Add("".PadRight(40, '='));
                retorno.Add($"Resumo por parcelamento em cartão");
                foreach (var resumoLista in resumo.ListaCartoes.GroupBy(x => new { x.DescricaoBandeira, x.Debito, x.NumeroParcelas })
                                                               .OrderBy(x => x.Key.DescricaoBandeira))
                {
                    var complemento = resumoLista.Key.Debito
                                          ? $"{resumoLista.Key.DescricaoBandeira}"
                                          : (!resumoLista.Key.Debito && resumoLista.Key.NumeroParcelas == 0)
                                                ? $"{resumoLista.Key.DescricaoBandeira} 1x"
                                                : $"{resumoLista.Key.DescricaoBandeira} {resumoLista.Key.NumeroParcelas}x";

                    retorno.Add($"{complemento}".PadRight(32, ' ') +
                                $"{resumoLista.Sum(x => x.Valor),8:0.00}");
                }
                retorno.Add($"Total {resumo.ListaCartoes.Sum(x => x.Valor):c2}".PadLeft(40, ' '));
                retorno.Add("".PadRight(40, ' '));
                retorno.Add("".PadRight(40, '='));
                retorno.Add($"Totalização parcelamento em cartão");
                foreach (var resumoLista in resumo.ListaCartoes.GroupBy(x => new { x.Debito, x.NumeroParcelas })
                                                               .OrderBy(x => x.Key.Debito))
                {
                    var complemento = resumoLista.Key.Debito ? "Débito" : (!resumoLista.Key.Debito && resumoLista.Key.NumeroParcelas == 0)
                                                ? "1x" : $"{resumoLista.Key.NumeroParcelas}x";

                    retorno.Add($"{complemento}".PadRight(32, ' ') +
                                $"{resumoLista.Sum(x => x.Valor),8:0.00}");
                }
                retorno.Add($"Total {resumo.ListaCartoes.Sum(x => x.Valor):c2}".PadLeft(40, ' '));
            }

            return retorno;
        }

        /// <summary>
        /// Compares only the date parts, so equal days enable F2 whatever the times are.
        /// </summary>
        protected override bool CanF2Method()
        {
            return _dataInicial.Valor.Date <= _dataFinal.Valor.Date;
        }

        #region Overrides of PainelBase<PainelTotalizacaoPorEspecie>
        /// <summary>
        /// Load, UnLoad and Dispose do nothing here; the panel's state lives in the fields built by
        /// the constructor.
        /// </summary>
        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        /// <summary>
        /// Leaving the panel is always allowed.
        /// </summary>
        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }
        #endregion
    }
}
