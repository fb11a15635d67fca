/*
 * Represents one accounting entry and renders it as a semicolon-separated line starting with the
 * CTB tag. Instances are built fluently: Criar gives an empty entry, and each Com method stores a
 * value and returns a new copy made by Build. ArquivoQuestorContabil later calls ObterLinha on
 * each entry and then on its attached LancamentoGerencial.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.QuestorContabil.Classes
{
    public class LancamentoContabil : IRegistro
    {
        private LancamentoContabil() { }
        private LancamentoContabil(DateTime data,
                                   string codigocontabilplanocontasdebito,
                                   string codigocontabilplanocontascredito,
                                   string complemento,
                                   decimal valor,
                                   LancamentoGerencial lancamentogerencial,
                                   string codigoHistoricoContabil)
        {
            this.Data = data;
            this.CodigoContabilPlanoContasDebito = codigocontabilplanocontasdebito;
            this.CodigoContabilPlanoContasCredito = codigocontabilplanocontascredito;
            this.Complemento = complemento;
            this.Valor = valor;
            this.LancamentoGerencial = lancamentogerencial;
            this.CodigoHistoricoContabil = codigoHistoricoContabil;
        }

        /// <summary>
        /// Tipo already carries its own delimiters, "CTB; ;", so the line opens with the tag
        /// followed by a second field holding one space.
        /// </summary>
        public string Tipo { get { return string.Format("{0}; ;", "CTB"); } }        
        public DateTime Data { get; protected set; }
        public string CodigoContabilPlanoContasDebito { get; protected set; }
        public string CodigoContabilPlanoContasCredito { get; protected set; }
        public string CodigoHistoricoContabil { get; protected set; }
        public string Complemento { get; protected set; }
        public decimal Valor { get; protected set; }
        public LancamentoGerencial LancamentoGerencial { get; protected set; }

        /// <summary>
        /// Every segment ends with the delimiter added by QuestorContabil Formatos, which resolves
        /// from the parent namespace. Text fields are only cut, never padded, so field widths vary.
        /// A 350-character Complemento keeps at most its first 300 characters, and a null code
        /// becomes an empty field. LancamentoGerencial is not part of this line; it produces its
        /// own line during the file scan.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo + 
                   Data.FormatarData() +                   
                   CodigoContabilPlanoContasDebito.FormatarAlfanumerico(14) + 
                   CodigoContabilPlanoContasCredito.FormatarAlfanumerico(14) +
                   CodigoHistoricoContabil.FormatarAlfanumerico(6) +
                   Complemento.FormatarAlfanumerico(300) +
                   Valor.FormatarNumerico(2);
        }

        public static LancamentoContabil Criar()
        {
            return new LancamentoContabil();
        }

        /// <summary>
        /// Build passes values by position into the private constructor, whose order (Complemento
        /// before Valor, CodigoHistoricoContabil last) must stay in step with this call. Several
        /// adjacent parameters are strings, so a swap would still compile.
        /// </summary>
        protected LancamentoContabil Build()
        {
            return new LancamentoContabil(this.Data, this.CodigoContabilPlanoContasDebito, this.CodigoContabilPlanoContasCredito, this.Complemento, this.Valor, this.LancamentoGerencial,this.CodigoHistoricoContabil);
        }

        /// <summary>
        /// Each Com method writes into the receiver before copying. The object the chain started
        /// from therefore also holds the new value, not just the returned copy.
        /// </summary>
        public LancamentoContabil ComData(DateTime data)
        {
            this.Data = data;
            return this.Build();
        }
        
        public LancamentoContabil ComCodigoContabilPlanoContasDebito(string codigocontabilplanocontasdebito)
        {
            this.CodigoContabilPlanoContasDebito = codigocontabilplanocontasdebito;
            return this.Build();
        }
        
        public LancamentoContabil ComCodigoContabilPlanoContasCredito(string codigocontabilplanocontascredito)
        {
            this.CodigoContabilPlanoContasCredito = codigocontabilplanocontascredito;
            return this.Build();
        }
        
        public LancamentoContabil ComComplemento(string complemento)
        {
            this.Complemento = complemento;
            return this.Build();
        }
        
        public LancamentoContabil ComValor(decimal valor)
        {
            this.Valor = valor;
            return this.Build();
        }

        public LancamentoContabil ComCodigoHistorico(string codigoHistorico)
        {
            this.CodigoHistoricoContabil = codigoHistorico;
            return this.Build();
        }

        public LancamentoContabil ComLancamentoGerencial(LancamentoGerencial lancamentogerencial)
        {
            this.LancamentoGerencial = lancamentogerencial;
            return this.Build();
        }        
    }
}
