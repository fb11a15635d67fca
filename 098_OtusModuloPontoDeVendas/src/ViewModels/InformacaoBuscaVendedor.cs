/*
 * Searches salespeople locally. CarregarVendedores builds an in-memory list, with a Nenhum entry
 * followed by the people ordered by name, and publishes it. Pesquisar then filters that list by
 * name without a service call. CarregarVendedores must run before any search or clear, because
 * both read _documentos.
 */
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaVendedor : InformacaoBusca<VendedorLocal, VendedorLocal>
    {
        private readonly IPainelBuscaService<VendedorLocal> _painel;
        private List<VendedorLocal> _documentos;

        public InformacaoBuscaVendedor(IPainelBuscaService<VendedorLocal> painel)
            : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por nome";

        public override string DescricaoEsquerda => "Insert - Seleciona";

        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            return texto.Length >= 1;
        }

        protected override string TextoPesquisa => Texto.ToLower();
        public override int TempoParaIniciarBusca => 200;

        protected override bool QuantidadeCaracteresParaLimpar(string texto)
        {
            // Clears when the text has no letters, for example 123 or an empty box, which restores
            // the full list.
            return texto.RetornarSomenteLetras()?.Length == 0;
        }

        protected override ResultadoPesquisa<VendedorLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // Case-insensitive substring match on Nome; the Nenhum entry remains only if its
                // own name matches.
                return new ResultadoPesquisa<VendedorLocal>(_documentos.Where(x => x.Nome.ToLower().Contains(informacao.ToLower())));
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        protected override void OnLimpouBuscaEvent()
        {
            // Replaces the panel list with every loaded entry, Nenhum included.
            _painel.Lista.Limpar();
            _painel.Lista.Adicionar(_documentos);
        }

        public void CarregarVendedores(IEnumerable<Pessoa> pessoas)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // Nenhum goes first so it heads the list, ahead of the sorted people.
                _documentos = new List<VendedorLocal>() {VendedorLocal.CriarNenhum()};
                _documentos.AddRange(pessoas.OrderBy(x => x.Nome).Select(x => VendedorLocal.Criar().ComPessoa(x)).ToList());
                OnPesquisouEvent(_documentos);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
