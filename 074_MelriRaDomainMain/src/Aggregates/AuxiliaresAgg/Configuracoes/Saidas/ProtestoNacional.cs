/*
 * Defines a yes/no configuration entry whose fixed label reads "Retornar dados de Protesto
 * Nacional". The chosen value and the label are handed to the Boleano base.
 */
using System.Diagnostics.CodeAnalysis;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Exceptions;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    /// <summary>
    /// A parameterless constructor also exists. It leaves the value and the label to whatever the
    /// Boleano default constructor sets.
    /// </summary>
    public class ProtestoNacional : Boleano
    {
        #region .: CONSTRUTORES :.

        /// <summary>
        /// Contrutor do protesto nacional protesto nacional
        /// </summary>
        /// <param name="valor"></param>
        public ProtestoNacional(bool valor) : base(valor, "Retornar dados de Protesto Nacional")
        {
        }

        /// <summary>
        /// Construtor padrão do protesto nacional
        /// </summary>
        [SuppressMessage("ReSharper", "PublicConstructorInAbstractClass")]
        public ProtestoNacional()
        {
        }

        #endregion

    }
}
