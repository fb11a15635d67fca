/*
 * Search panel for Farmácia Popular pre-authorizations: the typed text, lowercased, goes to the
 * remote PesquisarPreAutorizados call, and the results are wrapped in a ResultadoPesquisa.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class InformacaoBuscaFarmaciaPopular : InformacaoBusca<FarmaciaPopularDto, FarmaciaPopularDto>
    {
        private readonly IPainelBuscaService<FarmaciaPopularDto> _painel;

        public InformacaoBuscaFarmaciaPopular(IPainelBuscaService<FarmaciaPopularDto> painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por autorização, nome do paciente e cpf";

        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            // One character is enough to start a search; an empty text is not searched.
            return texto.Length >= 1;
        }

        protected override string TextoPesquisa => Texto.ToLower();

        protected override ResultadoPesquisa<FarmaciaPopularDto> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // .Result blocks while the loader is showing; the finally hides the loader even
                // when the call throws.
                return new ResultadoPesquisa<FarmaciaPopularDto>(_painel.Service.Canal<IFarmaciaPopularModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<FarmaciaPopularDto>>>(service => service.PesquisarPreAutorizados(informacao)).Result);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
