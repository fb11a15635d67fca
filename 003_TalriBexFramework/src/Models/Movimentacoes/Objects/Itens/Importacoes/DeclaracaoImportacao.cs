/*
 * Models an import declaration: its registration and customs clearance data and a growing list of
 * additions. The header fields are stored unchanged by the constructor and are read-only
 * afterwards. AdicionarAdicao builds each Adicao from raw values and appends it, so the list keeps
 * call order.
 */
using TalriBex.Framework.Models.Enums.Movimentacoes;
using System;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Importacoes
{
    public class DeclaracaoImportacao
    {
        #region Construtores + Métodos
        public DeclaracaoImportacao(string numero, DateTime data, string localDesembaraco, string siglaUf
                                    , string cnpjEncomendante, string siglaUfEncomendante, DateTime dataDesembaraco
                                    , TipoViaTransporte tipoViaTransporte, TipoIntermedio tipoIntermedio, string codigoExportador)
        {
            Numero = numero;
            Data = data;
            LocalDesembaraco = localDesembaraco;
            SiglaUf = siglaUf;
            CnpjEncomendante = cnpjEncomendante;
            SiglaUfEncomendante = siglaUfEncomendante;
            DataDesembaraco = dataDesembaraco;
            TipoViaTransporte = tipoViaTransporte;
            TipoIntermedio = tipoIntermedio;
            CodigoExportador = codigoExportador;
            // Starting empty means a declaration with no additions exposes an empty list, not
            // null.
            Adicoes = new List<Adicao>();
        }

        public void AdicionarAdicao(int numero, int sequencia, string codigoFabricante, decimal valorDesconto, string numeroDrawback)
        {
            var adicao = new Adicao(numero, sequencia, codigoFabricante, valorDesconto, numeroDrawback);

            // No check is made for repeated numbers or sequences, so duplicates are kept as
            // separate entries.
            Adicoes.Add(adicao);
        }
        #endregion

        #region Propriedades
        public string Numero { get; }
        public DateTime Data { get; }
        public string LocalDesembaraco { get; }
        public string SiglaUf { get; }
        public string CnpjEncomendante { get; }
        public string SiglaUfEncomendante { get; }
        public DateTime DataDesembaraco { get; }
        public TipoViaTransporte TipoViaTransporte { get; }
        public TipoIntermedio TipoIntermedio { get; }
        public string CodigoExportador { get; }
        /// <summary>
        /// The getter returns the mutable list itself, so callers can also add or remove entries
        /// directly.
        /// </summary>
        public IList<Adicao> Adicoes { get; }
        #endregion
    }
}
