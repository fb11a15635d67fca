/*
 * Models a quick-menu group: a described entity with quantity limits, a per-item bonus value, an
 * optional image, a group type, lists of add-on, bonus and preset entries, and the id of a price
 * table. The main constructor checks only the description, normalizes the image and registers the
 * description's words for search. The price table is not loaded from that id. A caller resolves it
 * by passing candidate tables to SetarTabelaPreco, and ObterTabelaPreco then returns the match.
 * Outside the class, the only public mutators are SetarTabelaPreco and SetarImagem.
 */
using MelriRa.Application.Main.Dto.CadastroAgg.TabelaPrecoAgg;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ConstrainedExecution;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu
{
    [CollectionNameAttribute("GruposMenuRapido")]
    public class GrupoMenu : Entity
    {
        /// <summary>
        /// Resolved price table. It is null until SetarTabelaPreco finds a table whose Id equals
        /// TabelaPrecoReferencia, and no constructor sets it.
        /// </summary>
        private TabelaPreco _tabelaPreco;
        private string _descricao;
        private string _observacao;
        private int _quantidadeMinima;
        private int _quantidadeMaxima;
        private decimal _valorBonificacaoPorItem;
        private bool _utilizarItemMaiorValor;
        private byte[] _imagem;
        private TipoGrupoMenu _tipoGrupo;
        private IEnumerable<ItemAdicionalMenuRapido> _adicionais;
        private IEnumerable<ItemAdicionalMenuRapido> _bonificacoes;
        private IEnumerable<string> _predefinicoesCadastradas;
        private IEnumerable<string> _predefinicoesSelecionadas;
        /// <summary>
        /// Id used only as the key that SetarTabelaPreco matches against; holding it does not load
        /// the table.
        /// </summary>
        private ObjectId _tabelaPrecoReferencia;

        [DebuggerNonUserCode]
        public GrupoMenu(string descricao, int quantidadeMinima, int quantidadeMaxima, decimal valorBonificacaoPorItem, TipoGrupoMenu tipoGrupoMenu, IEnumerable<ItemAdicionalMenuRapido> adicionais, IEnumerable<ItemAdicionalMenuRapido> bonificacoes, IEnumerable<string> predefinicoesCadastradas, IEnumerable<string> predefinicoesSelecionadas, bool utilizarItemMaiorValor, string observacao, ObjectId tabelaPrecoReferencia, byte[] imagem = null, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {
            // Only the description is checked, against a length range of 1 to int.MaxValue, with a
            // message naming the field and this type. Quantities, lists and the other values are
            // stored as passed.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, new object[]
            {
                "Descricao",
                base.GetType().Name
            }));
             Descricao = descricao;
             QuantidadeMinima = quantidadeMinima;
             QuantidadeMaxima = quantidadeMaxima;
             ValorBonificacaoPorItem = valorBonificacaoPorItem;
             // A null image is first replaced by an empty array, so the length test below can run
             // without a null check.
             Imagem = (imagem ?? new byte[0]);
            // Both a null and a zero-length image end up stored as null (new byte[0] becomes
            // null), so readers see a single "no image" value.
            if (Imagem.Length == 0)
            {
                Imagem = null;
            }
             TipoGrupo = tipoGrupoMenu;
             Adicionais = adicionais;
             Bonificacoes = bonificacoes;
             PredefinicoesCadastradas = predefinicoesCadastradas;
             PredefinicoesSelecionadas = predefinicoesSelecionadas;
             UtilizarItemMaiorValor = utilizarItemMaiorValor;
             Observacao = observacao;
             TabelaPrecoReferencia = tabelaPrecoReferencia;
            // An empty separator array makes Split break on whitespace, so "Pizza grande"
            // registers "Pizza" and "grande" as search terms.
            AdicionarInformacaoPesquisa(descricao.Split(new char[0]));
        }

        [DebuggerNonUserCode]
        public GrupoMenu()
        {
        }

        public virtual string Descricao
        {
            [DebuggerNonUserCode]
            get => _descricao;
            [DebuggerNonUserCode]
            protected set => _descricao = value;
        }

        public virtual string Observacao
        {
            [DebuggerNonUserCode]
            get => _observacao;
            [DebuggerNonUserCode]
            protected set => _observacao = value;
        }

        public virtual int QuantidadeMinima
        {
            [DebuggerNonUserCode]
            get => _quantidadeMinima;
            [DebuggerNonUserCode]
            protected set => _quantidadeMinima = value;
        }

        public virtual int QuantidadeMaxima
        {
            [DebuggerNonUserCode]
            get => _quantidadeMaxima;
            [DebuggerNonUserCode]
            protected set => _quantidadeMaxima = value;
        }

        public virtual decimal ValorBonificacaoPorItem
        {
            [DebuggerNonUserCode]
            get => _valorBonificacaoPorItem;
            [DebuggerNonUserCode]
            protected set => _valorBonificacaoPorItem = value;
        }

        public virtual bool UtilizarItemMaiorValor
        {
            [DebuggerNonUserCode]
            get => _utilizarItemMaiorValor;
            [DebuggerNonUserCode]
            protected set => _utilizarItemMaiorValor = value;
        }

        public virtual byte[] Imagem
        {
            [DebuggerNonUserCode]
            get => _imagem;
            [DebuggerNonUserCode]
            protected set => _imagem = value;
        }

        public virtual TipoGrupoMenu TipoGrupo
        {
            [DebuggerNonUserCode]
            get => _tipoGrupo;
            [DebuggerNonUserCode]
            protected set => _tipoGrupo = value;
        }

        public virtual IEnumerable<ItemAdicionalMenuRapido> Adicionais
        {
            [DebuggerNonUserCode]
            get => _adicionais;
            [DebuggerNonUserCode]
            protected set => _adicionais = value;
        }

        public virtual IEnumerable<ItemAdicionalMenuRapido> Bonificacoes
        {
            [DebuggerNonUserCode]
            get => _bonificacoes;
            [DebuggerNonUserCode]
            protected set => _bonificacoes = value;
        }

        public virtual IEnumerable<string> PredefinicoesCadastradas
        {
            [DebuggerNonUserCode]
            get => _predefinicoesCadastradas;
            [DebuggerNonUserCode]
            protected set => _predefinicoesCadastradas = value;
        }

        public virtual IEnumerable<string> PredefinicoesSelecionadas
        {
            [DebuggerNonUserCode]
            get => _predefinicoesSelecionadas;
            [DebuggerNonUserCode]
            protected set => _predefinicoesSelecionadas = value;
        }

        public virtual ObjectId TabelaPrecoReferencia
        {
            [DebuggerNonUserCode]
            get => _tabelaPrecoReferencia;
            [DebuggerNonUserCode]
            protected set => _tabelaPrecoReferencia = value;
        }


        /// <summary>
        /// Picks the first supplied table whose Id equals TabelaPrecoReferencia. With no arguments
        /// or no match, the cached table becomes null and replaces any earlier match. Returns this
        /// so the call can be chained.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual GrupoMenu SetarTabelaPreco(params TabelaPreco[] tabelasPrecos)
        {
            _tabelaPreco = tabelasPrecos.FirstOrDefault(a => a.Id.Equals(TabelaPrecoReferencia));
            return this;
        }

        /// <summary>
        /// Returns whatever the last SetarTabelaPreco call resolved, or null if it was never called
        /// or found no match.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual TabelaPreco ObterTabelaPreco()
        {
            return _tabelaPreco;
        }

        /// <summary>
        /// Stores the array as given, without the constructor's empty-to-null step, so an empty
        /// array stays empty here.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual void SetarImagem(byte[] imagem)
        {
            Imagem = imagem;
        }
    }
}
