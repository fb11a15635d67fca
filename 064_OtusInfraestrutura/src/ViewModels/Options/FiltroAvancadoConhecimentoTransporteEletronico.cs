/*
 * Abstract search-filter view model that holds criteria for electronic transport document lookups
 * and packs them into a PesquisaDto through ObterObjetoPesquisa. The criteria are a date range, a
 * number, an origin type, a situation, a person and a destination municipality. Person and
 * municipality are chosen through selection command parameters that open named list views and
 * write the picked item back. The unlink commands reset them to null-object placeholders. The
 * constructor must fill the option lists and placeholders first, because ObterObjetoPesquisa reads
 * the selected items and MunicipioDestino.CodigoIbge directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class FiltroAvancadoConhecimentoTransporteEletronico : FiltroAvancadoBase
    {
        protected FiltroAvancadoConhecimentoTransporteEletronico(IWService service)
            : base(service)
        {
            // The default range spans the last day: run at 10:00, DataInicial is yesterday 10:00
            // and DataFinal is today 10:00, each taken from a separate DateTime.Now call.
            DataInicial = DateTime.Now.AddDays(-1);
            DataFinal = DateTime.Now;

            OpcoesOrigem = new Lista<KeyValuePair<string, TipoCTePesquisa>>();
            // The origin choices come from the TipoCTePesquisa enum as name/value pairs, and the
            // first pair becomes the default selection.
            OpcoesOrigem.Adicionar(HelperEnum.ObterParDeValores<TipoCTePesquisa>());
            OpcoesOrigem.PosicionarNoPrimeiro();

            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
            OpcoesSituacao.PosicionarNoUltimo();

            DesvincularPessoaCommand = new DelegateCommand(DesvincularPessoa, PodeDesvincularPessoa);
            // Calling the unlink action directly starts Pessoa as a PessoaDtoNull placeholder
            // instead of null.
            DesvincularPessoa();

            // The placeholder lets ObterObjetoPesquisa read CodigoIbge before any municipality is
            // picked.
            MunicipioDestino = new MunicipioDtoNull();
            DesvincularMunicipioCommand = new DelegateCommand(DesvincularMunicipio, PodeDesvincularMunicipio);
        }

        public virtual SelecaoCommandParameter<PessoaDto> PessoaCommandParameter
        {
            get
            {
                // A new parameter is built on every read, and its callback stores the person
                // chosen in the PessoaListaView selection.
                return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", p => { Pessoa = p; }, true);
            }
        }

        private bool PodeDesvincularPessoa()
        {
            // Enables unlinking according to HelperObject.IsExactlyObject for PessoaDto, while
            // DesvincularPessoa always assigns a PessoaDtoNull.
            return HelperObject.IsExactlyObject<PessoaDto>(Pessoa);
        }

        private void DesvincularPessoa()
        {
            Pessoa = new PessoaDtoNull();
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value); }
        }

        public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
        {
            // A null Numero is sent as an empty string, and the selected situation is copied into
            // a CodigoDescricaoDto. With the defaults this asks for page 1 with 30 records.
            return new PesquisaDto
                   {
                       Informacao = new PesquisaAvancadaConhecimentoTransporteEletronicoDto
                                    {
                                        Numero = Numero ?? string.Empty,
                                        Situacao =
                                            new CodigoDescricaoDto
                                            {
                                                Codigo = OpcoesSituacao.ItemSelecionado.Codigo,
                                                Descricao = OpcoesSituacao.ItemSelecionado.Descricao
                                            },
                                        DataFinal = DataFinal,
                                        DataInicial = DataInicial,
                                        Pessoa = Pessoa,
                                        TipoCTe = OpcoesOrigem.ItemSelecionado.Value,
                                        CodigoIbgeMunicipioDestino = MunicipioDestino.CodigoIbge
                                    },
                       Pagina = pagina,
                       Tamanho = registrosPorPagina
                   };
        }

        public virtual SelecaoCommandParameter<MunicipioDto> MunicipioCommandParameter
        {
            get
            {
                // Mirrors the person selection: the picked item from MunicipioListaView replaces
                // MunicipioDestino.
                return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", p => { MunicipioDestino = p; }, true);
            }
        }

        private bool PodeDesvincularMunicipio()
        {
            // Same enablement rule as the person unlink, applied to MunicipioDestino against
            // MunicipioDto.
            return HelperObject.IsExactlyObject<MunicipioDto>(MunicipioDestino);
        }

        private void DesvincularMunicipio()
        {
            MunicipioDestino = new MunicipioDtoNull();
        }

        public MunicipioDto MunicipioDestino
        {
            get { return GetProperty(() => MunicipioDestino); }
            set { SetProperty(() => MunicipioDestino, value); }
        }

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

        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public Lista<KeyValuePair<string, TipoCTePesquisa>> OpcoesOrigem
        {
            get { return GetProperty(() => OpcoesOrigem); }
            set { SetProperty(() => OpcoesOrigem, value); }
        }

        /// <summary>
        /// A plain auto-property, unlike its neighbours, so replacing the list does not go through
        /// GetProperty/SetProperty change notification.
        /// </summary>
        public Lista<SituacaoMovimentacao> OpcoesSituacao { get; set; }

        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes
        {
            get
            {
                return new List<SituacaoMovimentacao>
                       {
                           new Aguardando(),
                           new Cancelado(),
                           new Concluido(),
                           new Contingencia(),
                           new Denegado(),
                           new Inutilizado(),
                           new Rejeitado(),
                           new Todos()
                       };
            }
        }

        /// <summary>
        /// Both commands are assigned in the constructor, each with the can-execute predicate that
        /// matches its field.
        /// </summary>
        public ICommand DesvincularPessoaCommand { get; set; }
        public ICommand DesvincularMunicipioCommand { get; set; }
    }
}
