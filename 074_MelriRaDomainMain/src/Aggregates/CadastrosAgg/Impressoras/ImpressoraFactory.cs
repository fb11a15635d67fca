/*
 * Builds Impressora instances fluently: each Setar method stores one value in a private field and
 * returns the same factory. Criar then passes all stored fields, plus Ativo, Versao and Id from
 * the base factory, to the Impressora constructor. Fields that are never set keep their defaults
 * (null, 0, false) and reach the constructor as such.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Model.Impressoras;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras
{
    public class ImpressoraFactory : FactoryEntityBase<ImpressoraFactory>
    {
        /// <summary>
        /// These buffered values are read only by Criar. The factory can be reused, and each Criar
        /// call builds from whatever the fields hold at that moment.
        /// </summary>
        string _descricao;
        string _caminho;
        int _avancoPapel;
        bool _imprimirEmFormadoDeEtiquetaDeConsumo;
        string _mensagemRodapeEtiquetaConsumo;
        bool _imprimirSenhaEtiquetaConsumo;
        IEnumerable<DiaFuncionamento> _diasFuncionamento;


        #region Público
        /// <summary>
        /// Construtor com opões padrões
        /// </summary>
        public ImpressoraFactory() : base() { }




        public virtual ImpressoraFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual ImpressoraFactory SetarCaminho(string caminho)
        {
            _caminho = caminho;
            return this;
        }

        public virtual ImpressoraFactory SetarAvancoPapel(int avancoPapel)
        {
            _avancoPapel = avancoPapel;
            return this;
        }

        public virtual ImpressoraFactory SetarImprimirEmFormadoDeEtiquetaDeConsumo(bool imprimirEmFormadoDeEtiquetaDeConsumo)
        {
            _imprimirEmFormadoDeEtiquetaDeConsumo = imprimirEmFormadoDeEtiquetaDeConsumo;
            return this;
        }

        public virtual ImpressoraFactory SetarMensagemRodapeEtiquetaConsumo(string mensagemRodapeEtiquetaConsumo)
        {
            _mensagemRodapeEtiquetaConsumo = mensagemRodapeEtiquetaConsumo;
            return this;
        }

        public virtual ImpressoraFactory SetarImprimirSenhaEtiquetaConsumo(bool imprimirSenhaEtiquetaConsumo)
        {
            _imprimirSenhaEtiquetaConsumo = imprimirSenhaEtiquetaConsumo;
            return this;
        }

        public virtual ImpressoraFactory SetarDiasFuncionamento(IEnumerable<DiaFuncionamento> diasFuncionamento)
        {
            this._diasFuncionamento = diasFuncionamento;
            return this;
        }





        /// <summary>
        /// Validation happens in the Impressora constructor, not here, so calling Criar without
        /// SetarDescricao hands a null description to that check. For example,
        /// SetarDescricao("Caixa").SetarAvancoPapel(3).Criar() yields a printer with those two
        /// values and false for both label flags.
        /// </summary>
        public virtual Impressora Criar()
        {
            return new Impressora(_descricao, _caminho, _avancoPapel, _imprimirEmFormadoDeEtiquetaDeConsumo, _mensagemRodapeEtiquetaConsumo, _imprimirSenhaEtiquetaConsumo, this.Ativo, this.Versao, this.Id, this._diasFuncionamento);
        }

        #endregion
    }
}
