/*
 * Looks up a person from typed text and either selects them directly or opens the person list for
 * the user to choose. When auto-selection is on and there is text, the first page of active people
 * is searched. If exactly one person comes back and it isn't the one already selected, the service
 * fills in that person's data. That person is then passed to the selection callback, provided the
 * optional validation accepts them. In every other case a selection parameter for the list view is
 * built and handed to the navigation callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Infraestrutura.Commands
{
    public static class PesquisaPessoa
    {
        /// <summary>
        /// Key under which the search text is passed to the list view.
        /// </summary>
        private const string InformacaoPesquisa = "InformacaoPesquisa";
        /// <summary>
        /// Only one page of this size is fetched, so auto-selection needs exactly one match among
        /// the first 100 results.
        /// </summary>
        private const int TamanhoPagina = 100;

        public static async Task ExecutarAsync(String informacao, TipoPessoaCadastro tipoPessoaCadastro, Action<PessoaDto> aoSelecionar, Action<ISelecaoCommandParameter> navegar, Boolean autoSelecionar = true, ValidateParameterPessoa<PessoaDto> validacao = null, IEnumerable<KeyValuePair<String, Object>> parametrosExtras = null, String informacaoPadraoLista = null, String idJaSelecionado = null)
        {
            // A null value becomes empty and is then trimmed, so input that is only whitespace
            // counts as no text at all.
            var informacaoPesquisa = informacao.ToStringEmptyWhenNull().Trim();

            if (autoSelecionar && !informacaoPesquisa.IsNullOrEmpty())
            {
                var pessoas = await PesquisarAsync(informacaoPesquisa, tipoPessoaCadastro);

                // If the single match has the same Id as idJaSelecionado, this is skipped and the
                // list opens instead of selecting the same person again.
                if (pessoas.Count == 1 && !EhOMesmoJaSelecionado(pessoas.First(), idJaSelecionado))
                {
                    var pessoaDto = await CompletarAsync(pessoas.First());

                    // A person rejected by validation is not selected; control falls through to
                    // open the list with the typed text.
                    if (validacao == null || validacao.PodeExecutar(pessoaDto))
                    {
                        aoSelecionar(pessoaDto);
                        return;
                    }
                }
            }

            // The default list text is used only when nothing was typed; typed text with zero or
            // several matches is kept as the search.
            if (informacaoPesquisa.IsNullOrEmpty())
            {
                informacaoPesquisa = informacaoPadraoLista.ToStringEmptyWhenNull();
            }

            navegar.Invoke(MontarParametro(informacaoPesquisa, aoSelecionar, validacao, parametrosExtras));
        }

        private static ISelecaoCommandParameter MontarParametro(String informacaoPesquisa, Action<PessoaDto> aoSelecionar, ValidateParameterPessoa<PessoaDto> validacao, IEnumerable<KeyValuePair<String, Object>> parametrosExtras)
        {
            // Both variants target "PessoaListaView" and carry the selection callback; the
            // validating variant is used only when a validation is supplied.
            var selecaoCommandParameter = validacao == null ? new SelecaoCommandParameter<PessoaDto>("PessoaListaView", aoSelecionar, true) : new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", aoSelecionar, validacao);

            // Empty search text is not added, so the list receives no InformacaoPesquisa entry.
            if (!informacaoPesquisa.IsNullOrEmpty())
            {
                selecaoCommandParameter.AdicionarParametro(InformacaoPesquisa, informacaoPesquisa);
            }

            if (parametrosExtras != null)
            {
                // Extra parameters are added after the search text, in enumeration order.
                foreach (KeyValuePair<String, Object> p in parametrosExtras)
                {
                    selecaoCommandParameter.AdicionarParametro(p.Key, p.Value);
                }
            }

            return selecaoCommandParameter;
        }

        private static Boolean EhOMesmoJaSelecionado(PessoaDto pessoa, String idJaSelecionado)
        {
            // An empty or null idJaSelecionado never matches, so any single result can be
            // auto-selected.
            return (!idJaSelecionado.IsNullOrEmpty() && pessoa.Id.Equals(idJaSelecionado));
        }

        private static async Task<PessoaDto> CompletarAsync(PessoaDto pessoa)
        {
            // The search result is sent through the person service, and the DTO it returns
            // replaces the one from the search.
            return await DadosSistema.GetService().Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AtualizarDtoAsync(pessoa));
        }

        private static async Task<List<PessoaDto>> PesquisarAsync(String informacao, TipoPessoaCadastro tipoPessoaCadastro)
        {
            var pesquisa = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto
                {
                    Informacao = informacao,
                    TipoPessoaCadastro = tipoPessoaCadastro
                },
                Pagina = 1,
                Tamanho = TamanhoPagina
            };

            var pesquisaPaginada = await DadosSistema.GetService().Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(pesquisa));

            // OfType keeps only PessoaDto entries from the page, dropping items of other types and
            // nulls.
            return pesquisaPaginada.Lista.OfType<PessoaDto>().ToListEmptyWhenNull();
        }
    }
}
