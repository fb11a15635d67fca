/*
 * Builds GrupoMenu instances in fluent style. Each Setar method stores one value in a private
 * field and returns the same factory. Criar passes all stored values, plus the inherited Ativo,
 * Versao and Id, to the full GrupoMenu constructor, after first dropping the lists that do not
 * belong to the chosen group type. Values that are never set keep their field defaults, so an
 * unset image is null and unset lists are null unless Criar replaces them.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu
{
    public class GrupoMenuFactory : FactoryEntityBase<GrupoMenuFactory>
    {
        /// <summary>
        /// Builder state that only Criar reads; nothing is validated until the GrupoMenu
        /// constructor runs.
        /// </summary>
        private string _descricao;
        private string _observacao;
        private int _quantidadeMinima;
        private int _quantidadeMaxima;
        private decimal _valorBonificacaoPorItem;
        private bool _utilizarItemMaiorValor;
        private byte[] _imagem;
        private MongoDB.Bson.ObjectId _tabelaPrecoReferencia;
        private TipoGrupoMenu _tipoGrupoMenu;
        private IEnumerable<ItemAdicionalMenuRapido> _adicionais;
        private IEnumerable<ItemAdicionalMenuRapido> _bonificacoes;
        private IEnumerable<string> _predefinicoesCadastradas;
        private IEnumerable<string> _predefinicoesSelecionadas;

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarQuantidadeMinima(int quantidadeMinima)
        {
            _quantidadeMinima = quantidadeMinima;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarQuantidadeMaxima(int quantidadeMaxima)
        {
            _quantidadeMaxima = quantidadeMaxima;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarValorBonificacaoPorItem(decimal valorBonificacaoPorItem)
        {
            _valorBonificacaoPorItem = valorBonificacaoPorItem;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarImagem(byte[] imagem)
        {
            // The image may be null or empty here; the GrupoMenu constructor turns both into null.
            _imagem = imagem;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarTipoGrupoMenu(TipoGrupoMenu tipoGrupoMenu)
        {
            _tipoGrupoMenu = tipoGrupoMenu;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarAdicionais(IEnumerable<ItemAdicionalMenuRapido> adicionais)
        {
            _adicionais = adicionais;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarBonificacoes(IEnumerable<ItemAdicionalMenuRapido> bonificacoes)
        {
            _bonificacoes = bonificacoes;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarPredefinicoesCadastradas(IEnumerable<string> predefinicoesCadastradas)
        {
            _predefinicoesCadastradas = predefinicoesCadastradas;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarPredefinicoesSelecionadas(IEnumerable<string> predefinicoesSelecionadas)
        {
            _predefinicoesSelecionadas = predefinicoesSelecionadas;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarUtilizarItemMaiorValor(bool utilizarItemMaiorValor)
        {
            _utilizarItemMaiorValor = utilizarItemMaiorValor;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        [DebuggerNonUserCode]
        public virtual GrupoMenuFactory SetarTabelaPrecoReferencia(MongoDB.Bson.ObjectId tabelaPrecoReferencia)
        {
            _tabelaPrecoReferencia = tabelaPrecoReferencia;
            return this;
        }

        /// <summary>
        /// Criar can be called more than once; each call builds a new GrupoMenu from the current
        /// field values.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual GrupoMenu Criar()
        {
            // Each list is kept only for its own group type and is otherwise replaced with an
            // empty sequence. For example, with TipoGrupoMenu.Adicionais the bonus list and the
            // selected presets become empty, while the add-ons pass through unchanged.
            if (_tipoGrupoMenu != TipoGrupoMenu.Adicionais)
            {
                // This overwrites the factory's own field, so a later Criar with another type gets
                // an empty list unless SetarAdicionais is called again.
                _adicionais = Enumerable.Empty<ItemAdicionalMenuRapido>();
            }

            // Only the selected presets depend on the type; the registered presets are passed on
            // for every type.
            if (_tipoGrupoMenu != TipoGrupoMenu.Predefinicoes)
            {
                _predefinicoesSelecionadas = Enumerable.Empty<string>();
            }

            if (_tipoGrupoMenu != TipoGrupoMenu.Bonificacao)
            {
                _bonificacoes = Enumerable.Empty<ItemAdicionalMenuRapido>();
            }

            // When the type matches but its list was never set, the null list reaches the
            // constructor, which stores it as is.
            return new GrupoMenu(_descricao,
                                 _quantidadeMinima,
                                 _quantidadeMaxima,
                                 _valorBonificacaoPorItem,
                                 _tipoGrupoMenu,
                                 _adicionais,
                                 _bonificacoes,
                                 _predefinicoesCadastradas,
                                 _predefinicoesSelecionadas,
                                 _utilizarItemMaiorValor,
                                 _observacao,
                                 _tabelaPrecoReferencia,
                                 _imagem,
                                 Ativo,
                                 Versao,
                                 Id);
        }
    }
}
