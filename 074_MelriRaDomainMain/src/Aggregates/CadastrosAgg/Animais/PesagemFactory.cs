/*
 * Builds Pesagem records fluently: each setter stores one value and returns the same factory so
 * calls can chain, and Criar passes the stored values to the Pesagem constructor.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class PesagemFactory : FactoryEntityBase<PesagemFactory>
    {
        /// <summary>
        /// Any field whose setter is never called reaches Criar at its default.
        /// </summary>
        private decimal _peso;
        private DateTime _dataPesagem;
        private string _observacao;
        private string _usuario;

        public virtual PesagemFactory SetarPeso(decimal peso)
        {
            _peso = peso;
            return this;
        }

        public virtual PesagemFactory SetarDataPesagem(DateTime dataPesagem)
        {
            _dataPesagem = dataPesagem;
            return this;
        }

        public virtual PesagemFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        public virtual PesagemFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;
            return this;
        }

        /// <summary>
        /// Each call creates a new Pesagem, and the factory keeps its values, so repeated calls
        /// give equal records unless a setter runs in between.
        /// </summary>
        public virtual Pesagem Criar()
        {
           return  new Pesagem(_peso, _dataPesagem, _observacao, _usuario);
        }
    }
}
