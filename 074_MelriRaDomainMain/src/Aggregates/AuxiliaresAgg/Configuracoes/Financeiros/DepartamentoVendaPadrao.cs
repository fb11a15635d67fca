/*
 * Selection setting on Selecao for the default sales department, stored as a reference plus its
 * description.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class DepartamentoVendaPadrao
        : Selecao
    {
        public DepartamentoVendaPadrao(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Departamento da venda")
        {
        }

        /// <summary>
        /// Without arguments no reference is given, and the instance is passed to Inicializar.
        /// </summary>
        public DepartamentoVendaPadrao()
        {
            this.Inicializar(this);
        }
    }
}
