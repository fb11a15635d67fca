/*
 * Represents the management-side split of an accounting entry, rendered as its own line tagged XX.
 * It follows the same fluent pattern as LancamentoContabil: Criar, Com methods that change the
 * receiver, and Build returning a copy.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil.Classes
{
    public class LancamentoGerencial : IRegistro
    {
        private Boolean _debito;
        private LancamentoGerencial() { }
        private LancamentoGerencial(Boolean debito,                                    
                                    string centrocusto,
                                    decimal valor)
        {
            this._debito = debito;
            this.CentroCusto = centrocusto;
            this.Valor = valor;
        }

        public string Tipo { get { return string.Format("{0}; ;", "XX"); } }        
        /// <summary>
        /// _debito defaults to false, so an entry built without ComDebito writes "-1"; true gives
        /// "1".
        /// </summary>
        public string Debito { get { return _debito == false ? "-1" : "1"; } }
        public string CentroCusto { get; protected set; }
        public decimal Valor { get; protected set; }

        /// <summary>
        /// Debito and CentroCusto are cut to 2 and 6 characters but not padded. Each segment,
        /// including the decimal value, ends with the delimiter from QuestorContabil Formatos.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Debito.FormatarAlfanumerico(2) + 
                   CentroCusto.FormatarAlfanumerico(6) +
                   Valor.FormatarNumerico(2);
        }

        public static LancamentoGerencial Criar()
        {
            return new LancamentoGerencial();
        }

        protected LancamentoGerencial Build()
        {
            return new LancamentoGerencial(this._debito, this.CentroCusto, this.Valor);
        }

        public LancamentoGerencial ComDebito(Boolean debito)
        {
            this._debito = debito;
            return this.Build();
        }
        
        public LancamentoGerencial ComCentroCusto(string centrocusto)
        {
            this.CentroCusto = centrocusto;
            return this.Build();
        }
        
        public LancamentoGerencial ComValor(decimal valor)
        {
            this.Valor = valor;
            return this.Build();
        }        
    }
}
