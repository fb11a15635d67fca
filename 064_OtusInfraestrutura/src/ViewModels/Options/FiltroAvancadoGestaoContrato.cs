/*
 * Holds the advanced filter state for the contract-management search: a status combo, a
 * contract-type combo, a date-kind combo, a date range and an optional linked person. The
 * constructor resets the fields through Limpar first, then builds the unlink command and fills the
 * two combos. ObterObjetoPesquisa reads each combo's selected item, the dates and the person's Id
 * into a PesquisaGestaoContratoDto wrapped in a paged PesquisaDto. A person is set by the
 * selection parameter, which also copies the name into Informacao, and is removed by the unlink
 * command, which clears Informacao again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class FiltroAvancadoGestaoContrato : FiltroAvancadoBase
    {
        // *********************** Metodos ************************************

        protected FiltroAvancadoGestaoContrato(IWService service) : base(service)
        {
            // Deve ser a primeiro método/função a ser executada para evitar erros.
            Limpar();

            // PodeDesvincularPessoa decides when the command can run by testing the current
            // Pessoa, and unlinking stores a PessoaDtoNull rather than null.
            DesvincularPessoaCommand = new DelegateCommand(new Action(DesvincularPessoa), new Func<bool>(PodeDesvincularPessoa));

            // Combo de tipo do contrato (Locação, Assistência técnica)
            var itens = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>("Todos", 0)
            };

            foreach (var tipoBase in new[] { TipoFaturamentoContrato.Locacao, TipoFaturamentoContrato.AssistenciaTecnica })
                itens.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(tipoBase), (int)tipoBase));

            Tipos = new Lista<KeyValuePair<string, int>>();
            Tipos.Adicionar(itens);
            Tipos.PosicionarNoPrimeiro();

            // Combo de tipo de data contrato (Inclusão ou Vigência)
            var itensData = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>("Vigência", 0)
            };

            // Vigência is 0 and Inclusão is 1; the selected Value is sent as TipoData, and
            // Vigência becomes the default when the first item is selected below.
            itensData.Add(new KeyValuePair<string, int>("Inclusão", 1));

            TipoData = new Lista<KeyValuePair<string, int>>();
            TipoData.Adicionar(itensData);
            TipoData.PosicionarNoPrimeiro();
        }

        // *********************** Métodos Privados ************************************

        private bool PodeDesvincularPessoa() => HelperObject.IsExactlyObject<PessoaDto>(Pessoa);

        /// <summary>
        /// Clears Informacao as well, because the person selection callback writes the person's
        /// name there.
        /// </summary>
        private void DesvincularPessoa()
        {
            Pessoa = new PessoaDtoNull();
            Informacao = string.Empty;
        }

        // *********************** Membros ************************************

        public StatusContratoComboBox OpcoesStatus { get; set; } = new StatusContratoComboBox();

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }
        public Lista<KeyValuePair<string, int>> TipoData { get; protected set; }
        public PessoaDto Pessoa { get; set; }
        public ICommand DesvincularPessoaCommand { get; set; }

        /// <summary>
        /// Reads ItemSelecionado from all three combos, so each must have a selection at call time;
        /// a null Pessoa is sent as an empty PessoaReferencia.
        /// </summary>
        public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
        {
            var pesquisaDto = new PesquisaDto();

            pesquisaDto.Informacao = new PesquisaGestaoContratoDto
            {
                StatusContrato = new CodigoDescricaoDto { Codigo = OpcoesStatus.ItemSelecionado.Codigo },
                TipoData = TipoData.ItemSelecionado.Value,
                DataHoraInicial = DataInicial,
                DataHoraFinal = DataFinal,
                TipoFaturamento = Tipos.ItemSelecionado.Value,
                PessoaReferencia = Pessoa?.Id ?? string.Empty
            };

            pesquisaDto.Pagina = pagina;
            pesquisaDto.Tamanho = registrosPorPagina;

            return pesquisaDto;
        }

        /// <summary>
        /// Sealed so derived filters cannot change the reset that the constructor runs before
        /// anything else.
        /// </summary>
        public sealed override void Limpar()
        {
            // Both dates are truncated to midnight: called at 15:30 on day D, the range is D 00:00
            // to D+1 00:00.
            DataInicial = DateTime.Now.Date;
            DataFinal = DateTime.Now.AddDays(1.0).Date;
            Pessoa = null;

            base.Limpar();
        }

        /// <summary>
        /// A new parameter is built on every read; its callback stores the chosen person and shows
        /// its Nome as Informacao.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter =>
            new SelecaoCommandParameter<PessoaDto>("PessoaListaView",
                                                   new Action<PessoaDto>(pessoa =>
                                                   {
                                                       Pessoa = pessoa;
                                                       Informacao = pessoa.Nome;
                                                   }),
                                                   true);

        /// <summary>
        /// The base is disposed before Pessoa is dropped.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Pessoa = null;
        }
    }
}
