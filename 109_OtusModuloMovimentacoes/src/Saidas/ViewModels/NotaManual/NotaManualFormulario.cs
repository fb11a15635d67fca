/*
 * Builds the manual note form on top of the counter movement form. It wires NotaManualViewModel to
 * the base class callbacks for items, kits, calculations, stock rules and weight capture. It adds
 * two lookups of its own: a people search and the next manual note number, both called
 * synchronously through the service. It also derives the DTO's operation indicator from the
 * selected person.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.Formularios;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual
{
    public sealed class NotaManualFormulario : MovimentacaoBalcaoFormulario<IMovimentacaoSaidaModuleService,
        NotaManualViewModel>
    {
        #region | Propriedades |
        /// <summary>
        /// Used only by the two local lookups, ObterPessoas and ObterProximoNumeroNotaManual.
        /// </summary>
        private readonly IWService _service;
        #endregion

        #region | Construtor |
        public NotaManualFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ISelecaoCommandParameter, Action> navegarEstoque, IBalancaService balancaService) : base(dto, service, autenticacaoService, balancaService, pesquisarProdutoServico, navegarEstoque)
        {
            _service = service;
            // Method groups are passed as delegates and run later, whenever the view model asks
            // for them.
            PrincipalViewModel = new NotaManualViewModel(Dto, pesquisarProdutoServico, CriarItem, CriarItensKit,
                ObterItemCalculado, navegarEstoque, PermitirVenderEstoqueSaldoNegativo,
                PermitirVenderAcimaDoLimiteDeDesconto, ObterMovimentacaoCalculada, ObterPessoaPorId, ObterPessoas,
                CapturarPeso, ObterProximoNumeroNotaManual);
            AdicionarProjetarAbas(new NotaManualAbaViewModel(PrincipalViewModel));
            // Sets the indicator once for the initial DTO, before events are subscribed.
            AtualizarIndicadorOperacao();
            AssinarEventos();
        }
        #endregion

        #region | Métodos |
        /// <summary>
        /// Returns only the first page of up to 100 active people of any registration type matching
        /// the filter; it blocks on Result, and Cast throws if an entry is not a PessoaDto.
        /// </summary>
        public IEnumerable<PessoaDto> ObterPessoas(string filtro)
        {
            var objetoPesquisaTodos = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto
                {
                    Informacao = filtro,
                    TipoPessoaCadastro = TipoPessoaCadastro.Desconhecido
                },
                Pagina = 1,
                Tamanho = 100
            };

            return _service
                          .Canal<IPessoaModuleService, System.Threading.Tasks.Task<PaginaEntityDto>>(x =>
                              x.PesquisarAtivosAsync(objetoPesquisaTodos)).Result.Lista
                          .Cast<PessoaDto>();
        }

        /// <summary>
        /// Rules are applied in order and the first match wins. A person with no default indicator,
        /// not foreign and classification 7 gets code 1, description "1"; with classification 5
        /// they get code 0.
        /// </summary>
        public void AtualizarIndicadorOperacao()
        {
            var interno = new CodigoDescricaoDto { Codigo = 1, Descricao = 1.ToString() };
            var externo = new CodigoDescricaoDto { Codigo = 0, Descricao = 0.ToString() };

            // A DTO without an indicator object is left untouched.
            if (Dto.IndicadorOperacao.IsNull()) return;

            // With no person selected the operation defaults to code 0.
            if (Dto.Pessoa.Is<PessoaDtoNull>())
            {
                Dto.IndicadorOperacao = externo;
                return;
            }

            //Se já exister alguma classificação por default na pessoa, deverá respeitar o item escolhido.
            if (!Dto.Pessoa.IndicadorOperacao.Descricao.IsNullOrEmpty())
            {
                // The person's own indicator is copied as is, overriding both the foreign-person
                // rule and the classification rule.
                Dto.IndicadorOperacao = Dto.Pessoa.IndicadorOperacao;
                return;
            }

            //"Dente de Ouro", Falando que é pessoa EXTRANGEIRO automaticamente fica EXTERNO.                
            if (Dto.Pessoa.Estrangeiro.IsExactlyObject<EstrangeiroDto>())
            {
                Dto.IndicadorOperacao = externo;
                return;
            }

            if (Dto.Pessoa.Classificacao.Codigo == 6 || Dto.Pessoa.Classificacao.Codigo == 7 || Dto.Pessoa.Classificacao.Codigo == 8)
            {
                Dto.IndicadorOperacao = interno;
                return;
            }
            
            Dto.IndicadorOperacao = externo;
        }

        /// <summary>
        /// Fetched from the service on each call, so the view model gets the number current at the
        /// time it asks.
        /// </summary>
        private long ObterProximoNumeroNotaManual()
        {            
            return _service.Canal<INotaManualModuleService, long>(service => service.ProximoNumeroNotaManual());
        }

        #endregion
    }
}
