/*
 * A vale presente search that accepts a query only once at least six characters are typed. It then
 * asks the panel's remote service for active vouchers with the arguments 1 and 100, blocks on the
 * task, and turns each ValePresenteDto into a ValePresenteLocal. The loader is wrapped around the
 * call.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaValePresente : InformacaoBusca<ValePresenteLocal, ValePresenteLocal>
    {
        private readonly IPainelBuscaService<ValePresenteLocal> _painel;

        public InformacaoBuscaValePresente(IPainelBuscaService<ValePresenteLocal> painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por número do vale presente";

        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            // Unlike the other search panels, this one needs six characters. For example, "12345"
            // returns false and "123456" returns true.
            return texto.Length >= 6;
        }

        protected override string TextoPesquisa => Texto.ToLower();

        protected override ResultadoPesquisa<ValePresenteLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // Result blocks on PesquisarAtivosAsync, so this runs synchronously on the
                // caller's thread despite the async method.
                var canal = _painel.Service.Canal(x => x.PesquisarAtivosAsync(informacao, 1, 100)).Result;
                // OfType keeps only ValePresenteDto entries and discards anything else in Lista
                // before mapping.
                return new ResultadoPesquisa<ValePresenteLocal>(canal.Lista.OfType<ValePresenteDto>()
                                                                .Select(valePresente => ValePresenteLocal.Criar().ComValePresente(valePresente)).ToList());
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
