/*
 * Boolean setting on Boleano for adding the contract's observation to the NFS-e, labelled in
 * Portuguese.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class AdicionarObservacaoContratoNfse
            : Boleano
    {
        public AdicionarObservacaoContratoNfse(Boolean valor)
            : base(valor, "Adicionar observação do contrato na NFS-e")
        {
        }

        /// <summary>
        /// Gives no value or label; hands this instance to the inherited Inicializar instead.
        /// </summary>
        public AdicionarObservacaoContratoNfse()
        {
            this.Inicializar(this);
        }
    }
}
