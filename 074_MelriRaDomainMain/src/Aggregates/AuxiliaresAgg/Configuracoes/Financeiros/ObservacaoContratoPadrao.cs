/*
 * Selection setting on Selecao pointing, by reference and description, to the default observation
 * for contract templates.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class ObservacaoContratoPadrao
        : Selecao
    {
        public ObservacaoContratoPadrao(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Observação padrão para modelo de contrato")
        {
        }

        /// <summary>
        /// Passes this instance to Inicializar without a reference or description.
        /// </summary>
        public ObservacaoContratoPadrao()
        {
            this.Inicializar(this);
        }
    }
}
