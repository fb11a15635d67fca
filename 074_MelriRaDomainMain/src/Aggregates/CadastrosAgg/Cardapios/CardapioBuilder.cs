/*
 * Gathers the values for a Cardapio in private fields through chained Setar methods, and Build
 * passes them to the Cardapio constructor. The FactoryEntityBase base supplies Ativo, Versao and
 * Id. A Setar method that is never called leaves its field at the default: null for references,
 * false for flags and the default ObjectId.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public class CardapioBuilder : FactoryEntityBase<CardapioBuilder>
    {
        /// <summary>
        /// These fields are read only by Build, and each Setar call overwrites the previous value.
        /// </summary>
        private ObjectId _empresaReferencia;
        private string _descricao;
        private Impressora _impressora;
        private byte[] _imagem;
        private IEnumerable<ItemCardapio> _itens;
        private bool _mostrarOnline;
        private bool _mostrarDeliveryOnline;

        public virtual CardapioBuilder SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual CardapioBuilder SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual CardapioBuilder SetarImpressora(Impressora impressora)
        {
            _impressora = impressora;
            return this;
        }

        public virtual CardapioBuilder SetarImagem(byte[] imagem)
        {
            _imagem = imagem;
            return this;
        }

        public virtual CardapioBuilder SetarItens(IEnumerable<ItemCardapio> itens)
        {
            _itens = itens;
            return this;
        }

        public virtual CardapioBuilder SetarMostrarOnline(bool mostrarOnline)
        {
            _mostrarOnline = mostrarOnline;
            return this;
        }

        public virtual CardapioBuilder SetarMostrarDeliveryOnline(bool mostrarDeliveryOnline)
        {
            _mostrarDeliveryOnline = mostrarDeliveryOnline;
            return this;
        }

        /// <summary>
        /// The argument order differs from the field order: _mostrarOnline comes before _itens, and
        /// _mostrarDeliveryOnline comes after it, to match the constructor's positions. Each call
        /// creates a new Cardapio that shares the same _imagem array and _itens reference.
        /// </summary>
        public virtual Cardapio Build()
        {
            return new Cardapio(_empresaReferencia, _descricao, _impressora, _imagem, _mostrarOnline, _itens, _mostrarDeliveryOnline, this.Ativo, this.Versao, this.Id);
        }
    }
}
