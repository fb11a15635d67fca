/*
 * Searches active people for the consumer panel and wraps each match as a ConsumidorLocal. It
 * keeps the base debounced flow, searches on lowercased text once the raw text has three
 * characters, and picks its query by DadosSistema.IsMEI.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces.Specification;
using MelriRa.Domain.Core;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaConsumidor : InformacaoBusca<ConsumidorLocal, ConsumidorLocal>
    {
        private readonly IPainelBuscaConsumidorService<ConsumidorLocal> _painel;
        public InformacaoBuscaConsumidor(IPainelBuscaConsumidorService<ConsumidorLocal> painel) : base(painel)
        {
            _painel = painel;
        }


      
        public override string DescricaoDireita
        {
            get { return string.Format("Buscando por nome, apelido, fantasia, telefones e documentos"); }
        }

        protected override Boolean QuantidadeCaracteresParaBuscar(string texto)
        {
            // Counts every character instead of the base helper's result, but clearing still
            // follows the base rule, so the two checks are independent of each other.
            return texto.Length >= 3;
        }

        protected override string TextoPesquisa
        {
            get { return Texto.ToLower(); }
        }
        protected override MelriRa.Application.Main.Dto.ResultadoPesquisa<ConsumidorLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");

                // Blocks on the repository task. With IsMEI every active person can match;
                // otherwise only those kept by PessoaSpecifications.ClientesSemTipoDefinido.
                return new MelriRa.Application.Main.Dto.ResultadoPesquisa<ConsumidorLocal>((DadosSistema.IsMEI
                    ? _painel.PessoaRepositoryRead.Find(EntitySpecification<Pessoa>.Ativo(), informacao).Result
                    : _painel.PessoaRepositoryRead.Find(PessoaSpecifications.ClientesSemTipoDefinido(EntitySpecification<Pessoa>.Ativo()), informacao).Result).Lista.ToList()
                .Select(pessoa =>
                   ConsumidorLocal.Criar().ComPessoa(pessoa)
                   .ComFuncAtualizarClienteDto(() => _painel.Service.Canal<IPessoaModuleService, ClienteDto>(service => service.ObterClienteDto(pessoa.Id.ToString()))))
                   );
            }
            finally
            {
                // Runs even when the query throws, so a failed search does not leave the loader
                // visible.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
