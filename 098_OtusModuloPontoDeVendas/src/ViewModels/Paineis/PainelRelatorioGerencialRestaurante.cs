/*
 * Extends the general report list with three restaurant reports, chosen by how the company in the
 * session's selected profile is set up. A company whose activity is Restaurante and whose
 * TipoMesaContaCliente is Mesa gets table reports. Any other company, whether not a restaurant or
 * a restaurant using another type, gets customer-account reports.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Enums;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelRelatorioGerencialRestaurante : PainelRelatorioGerencial
    {
        /// <summary>
        /// Read on every access to Relatorios, so the list follows the profile selected at that
        /// moment.
        /// </summary>
        private readonly ISessaoService _sessaoService;

        public PainelRelatorioGerencialRestaurante(IEcfService ecfService, ISessaoService sessaoService, Seletor<IPainel> seletor) : base(ecfService, seletor)
        {
            _sessaoService = sessaoService;
        }

        protected override List<RelatorioGerencial> Relatorios
        {
            get
            {
                // Base reports come first, and one set of three is appended after them.
                var listaRelatorios = base.Relatorios;

                // The is-check guards the cast: a company whose activity is not Restaurante goes
                // to the else branch instead of failing on a null cast result.
                if (_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade is Restaurante && (_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade as Restaurante).TipoMesaContaCliente == TipoMesaContaCliente.Mesa)
                {
                    listaRelatorios.AddRange(new List<RelatorioGerencial>
                    {
                        RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.ConferenciaMesa)),
                        RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.TransferenciaMesa)),
                        RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.MesasAbertas))
                    });
                }
                else
                {
                    // Also reached by restaurants whose TipoMesaContaCliente is not Mesa, not only
                    // by other activities.
                    listaRelatorios.AddRange(new List<RelatorioGerencial>
                    {
                        RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.ConferenciaContaCliente)),
                        RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.TransferenciaContaCliente)),
                        RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.ContaCliente))
                    });
                }

                return listaRelatorios;
            }
        }
    }
}
