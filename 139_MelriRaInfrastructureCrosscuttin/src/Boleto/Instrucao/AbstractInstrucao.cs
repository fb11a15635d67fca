using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Classe abstrata para representar uma instrução de um boleto.
    /// </summary>
    public abstract class AbstractInstrucao : IInstrucao
    {
        /// <summary>
        /// Descrição da instrução
        /// </summary>
        public virtual string Descricao { get; set; }

        /// <summary>
        /// Código da Instrução 
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Quantidades de dias para se efetivar a instrução. 
        /// </summary>
        public virtual int QuantidadeDias { get; set; }

        /// <summary>
        /// Each bank's subclass must say whether its instruction is a protest instruction; the
        /// wrapper in Instrucao reads it from the wrapped object.
        /// </summary>
        public abstract bool IsInstrucaoProtesto { get; }

        /// <summary>
        /// Verificar se há algum erro na instrução caso ocorra é lançado um exceção.
        /// </summary>
        public virtual void Valida()
        {
            // The base version always throws, so every subclass whose loading code calls Valida
            // must override it.
            throw new NotImplementedException("Função não implementada");
        }

        /// <summary>
        /// Banco da instrução
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Boleto.Banco.IBanco Banco { get; set; }
    }
}
