/*
 * Fluent builder that collects a value and an optional price change. It then creates any PrecoBase
 * subtype by reflection. Call the setters first, because Criar reads the fields as they are at
 * that moment. Unset fields default to zero and null.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class PrecoBaseFactory
    {
        #region Attributes

        private decimal _valor;
        private AlteracaoPreco _alteracaoPreco;

        #endregion

        #region Methods

        public virtual PrecoBaseFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public virtual PrecoBaseFactory SetarAlteracaoPreco(AlteracaoPreco alteracaoPreco)
        {
            _alteracaoPreco = alteracaoPreco;
            return this;
        }

        public virtual PrecoBase Criar<T>() where T: PrecoBase
        {
            try
            {
                // Activator looks for a constructor taking (decimal, AlteracaoPreco) on T. A
                // failure to find it, or an exception thrown inside it, reaches the catch below.
                return (PrecoBase)Activator.CreateInstance(typeof(T), _valor, _alteracaoPreco);        
            }
            catch(Exception ex)
            {
                // The rethrow carries only the message text the helper extracts, not the original
                // exception object.
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(ex));
            }
        }

        #endregion
    }
}
