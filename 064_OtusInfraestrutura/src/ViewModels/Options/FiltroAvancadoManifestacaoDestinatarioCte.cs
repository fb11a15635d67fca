/*
 * Holds the filter state for searching manifestation situations and turns it into a paged
 * PesquisaDto. The constructor first resets the dates through Limpar and then fills the date type,
 * situation and history option lists. ObterObjetoPesquisa reads the selected item of each list,
 * both dates and the base Informacao, so every list needs a selection before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class FiltroAvancadoManifestacaoDestinatarioCte : FiltroAvancadoBase
    {
        protected FiltroAvancadoManifestacaoDestinatarioCte(IWService service)
            : base(service)
        {
            // Limpar is sealed, so this call made during construction never reaches a subclass
            // override.
            Limpar();

            // Each pair maps a label to the code sent as TipoData in the query: 0 for Emissão and
            // 1 for Autorização.
            var listaTipoData = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>("Emissão", 0)
            };
            listaTipoData.Add(new KeyValuePair<string, int>("Autorização", 1));

            TipoData = new Lista<KeyValuePair<string, int>>();
            TipoData.Adicionar(listaTipoData);
            TipoData.PosicionarNoPrimeiro();

            OpcoesSituacao = new Lista<SituacaoManifestacaoDestinatarioCte>();
            OpcoesSituacao.Adicionar(new ServicoEmDesacordo(), new CancelarServicoEmDesacordo(), new Todos());
            OpcoesSituacao.PosicionarNoUltimo();

            OpcoesHistorico = new Lista<SituacaoManifestacaoDestinatarioCte>();
            OpcoesHistorico.Adicionar(new DownloadXml(), new XmlImportado(), new ServicoEmDesacordo(), new CancelarServicoEmDesacordo(), new Rejeitado(), new Todos());
            OpcoesHistorico.PosicionarNoUltimo();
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

        /// <summary>
        /// Unlike the option lists, this one is not stored through GetProperty/SetProperty, and
        /// only subclasses can replace it.
        /// </summary>
        public Lista<KeyValuePair<string, int>> TipoData { get; protected set; }

        public Lista<SituacaoManifestacaoDestinatarioCte> OpcoesSituacao
        {
            get { return GetProperty(() => OpcoesSituacao); }
            set { SetProperty(() => OpcoesSituacao, value); }
        }

        public Lista<SituacaoManifestacaoDestinatarioCte> OpcoesHistorico
        {
            get { return GetProperty(() => OpcoesHistorico); }
            set { SetProperty(() => OpcoesHistorico, value); }
        }

        /// <summary>
        /// With the defaults, the query asks for page 1 with 30 rows. The dates keep their time
        /// parts, so after Limpar they span midnight to the next midnight.
        /// </summary>
        public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
        {
            return new PesquisaDto() 
            { 
                Informacao = new PesquisaManifestacaoDestinatarioCteDto()
                {
                    Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado),
                    Historico = ObterSituacao(OpcoesHistorico.ItemSelecionado),
                    TipoData = TipoData.ItemSelecionado.Value,
                    DataHoraInicial = DataInicial,
                    DataHoraFinal = DataFinal,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        /// <summary>
        /// Copies only Codigo and Descricao. The argument must not be null, because both are read
        /// directly.
        /// </summary>
        private CodigoDescricaoDto ObterSituacao(SituacaoManifestacaoDestinatarioCte situacaoMovimentacao)
        {
            return new CodigoDescricaoDto()
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao
            };
        }

        /// <summary>
        /// Example: at 14:30, DataInicial becomes 00:00 today and DataFinal becomes 00:00 tomorrow.
        /// The base reset runs afterwards.
        /// </summary>
        public sealed override void Limpar()
        {
            DataInicial = DateTime.Now.Date;
            DataFinal = DateTime.Now.AddDays(1).Date;
            
            base.Limpar();
        }
    }
}
