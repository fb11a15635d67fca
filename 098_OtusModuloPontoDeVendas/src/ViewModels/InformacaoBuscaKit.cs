/*
 * Searches active kits of the company in the session's selected profile, and accepts an optional
 * "quantity * description" entry. Only the part after the first '*' is used as the query, while
 * the base Quantidade reads the number before the last '*'.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Interface.Modulo.PontoVendas.Dtos.Backoffice;
using Otus.Interface.Modulo.PontoVendas.Dtos.Documentos;
using Otus.Interface.Modulo.PontoVendas.Dtos.Output;
using Otus.Interface.Modulo.PontoVendas.Interfaces.Modules;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Infraestrutura.Permissoes;
using Microsoft.Practices.Unity;
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using System.Linq.Expressions;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaKit : InformacaoBusca<KitLocal, KitLocal>
    {
        private readonly PainelBuscaKit _painel;
        public InformacaoBuscaKit(PainelBuscaKit painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita
        {
            get { return string.Format("Quantidade * Descrição"); }
        }

        protected override Boolean QuantidadeCaracteresParaBuscar(string texto)
        {
            // Applied to TextoPesquisa, so in "2*bolo" only the text CopiarTexto takes after the
            // '*' counts toward the three characters; clearing still tests the full Texto.
            return texto.Length >= 3;
        }

        protected override string TextoPesquisa
        {
            get
            {
                if (Texto.Contains("*"))
                {
                    // Starts one past the first '*', while Quantidade splits at the last '*', so
                    // with more than one '*' the quantity part and the query overlap.
                    return HelperString.CopiarTexto(Texto, Texto.IndexOf('*') + 1, Texto.Length - Texto.IndexOf('*'));
                }
                else
                {
                    return Texto;
                }

            }
        }
        protected override ResultadoPesquisa<KitLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                // Filters by the company Id of the session's selected profile, so a profile must
                // be selected; this Find result is used directly, without awaiting a task.
                return new ResultadoPesquisa<KitLocal>(_painel.KitRepositoryRead.Find(EntitySpecification<Kit>.Ativo(), informacao, _painel.SessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id)
                .Select(kit => KitLocal.Criar().ComKit(kit).Build()).ToList());
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }


    }
}
