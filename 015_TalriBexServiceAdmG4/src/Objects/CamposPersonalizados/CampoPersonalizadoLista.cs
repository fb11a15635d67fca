/*
 * Parses the custom field definitions stored as text for clients, suppliers, transports, stock and
 * objects into one list of CampoPersonalizado. Each module's text is split into pieces, and
 * Caption, DICAMPO and Tipo markers are consumed to build each field.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Configuracoes;
using TalriBex.ServiceAdmG4.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.CamposPersonalizados
{
    public class CampoPersonalizadoLista
    {
        /// <summary>
        /// The counter is passed by ref, so codes run 1, 2, 3 and onward across all five modules in
        /// the order shown. CamposPersonalizados stays null until this runs and is replaced on each
        /// call.
        /// </summary>
        public void ProcessarCamposPersonalizados(Integridade integridade)
        {
            var codigo = 0;

            var campoPersonalizados = new List<CampoPersonalizado>();

            campoPersonalizados.AddRange(ObterCamposPersonalizados(ref codigo, integridade.AdiCliente, Modulo.Pessoas, Modulo.Clientes));
            campoPersonalizados.AddRange(ObterCamposPersonalizados(ref codigo, integridade.AdiFornecedor, Modulo.Pessoas, Modulo.Fornecedores));
            campoPersonalizados.AddRange(ObterCamposPersonalizados(ref codigo, integridade.AdiTransporte, Modulo.Pessoas, Modulo.Transportes));
            campoPersonalizados.AddRange(ObterCamposPersonalizados(ref codigo, integridade.AdiEstoque, Modulo.ProdutosEServicos));
            campoPersonalizados.AddRange(ObterCamposPersonalizados(ref codigo, integridade.AdiObjeto, Modulo.Objetos));

            CamposPersonalizados = campoPersonalizados;
        }

        /// <summary>
        /// Empty text returns no fields and leaves the shared counter unchanged.
        /// </summary>
        private IEnumerable<CampoPersonalizado> ObterCamposPersonalizados(ref int codigo, string adiCampoPersonalizado, Modulo modulo, Modulo moduloOrigem = Modulo.Nenhum)
        {
            if (adiCampoPersonalizado.IsNullOrEmpty())
                return Enumerable.Empty<CampoPersonalizado>();

            var delimiters = new char[] { '\n', '\0', Convert.ToChar(16), Convert.ToChar(06), Convert.ToChar(05), Convert.ToChar(04), Convert.ToChar(02), Convert.ToChar(03),
                Convert.ToChar(01), Convert.ToChar(17), Convert.ToChar(18), Convert.ToChar(19),  Convert.ToChar(20), Convert.ToChar(21), Convert.ToChar(22), Convert.ToChar(23),
                Convert.ToChar(24), Convert.ToChar(07), Convert.ToChar(09), Convert.ToChar(12), Convert.ToChar(15), Convert.ToChar(14), Convert.ToChar(11), Convert.ToChar(13),
                Convert.ToChar(08), Convert.ToChar(28), Convert.ToChar(29)
            };

            var informacoes = adiCampoPersonalizado.Split(delimiters).ToList();

            // Dropping empty pieces puts the value that follows each marker at the very next
            // index.
            informacoes.RemoveAll(x => x.IsNullOrEmpty());

            var campoPersonalizadoProcessado = new List<CampoPersonalizado>();

            // Each pass removes one Caption piece, so the loop runs once per Caption found.
            var quantidadeCamposPersonalizados = informacoes.Count(x => x.Contains("Caption"));
            var contador = 0;

            while (campoPersonalizadoProcessado.Count < quantidadeCamposPersonalizados)
            {
                var indexLabel = informacoes.FindIndex(x => x.Contains("Caption"));
                var indexCampo = informacoes.FindIndex(x => x.Contains("DICAMPO"));
                var indexTipo = informacoes.FindIndex(x => x.Contains("Tipo"));

                codigo = codigo + 1;
                contador++;

                // For the pieces Caption, Cor, DICAMPO1, Tipo, Texto, the field gets label Cor,
                // name DICAMPO1 and mask Texto. With no DICAMPO piece, the name becomes DICAMPO
                // plus contador, which restarts at 1 for each module.
                var campoPersonalizado = new CampoPersonalizado(codigo, informacoes[indexLabel + 1], indexCampo != -1 ? informacoes[indexCampo] : $"DICAMPO{contador}", informacoes[indexTipo + 1], modulo, moduloOrigem);

                // Only the marker pieces are removed. Removing Tipo, then DICAMPO, then Caption
                // keeps the earlier indexes valid when the markers appear in Caption, DICAMPO,
                // Tipo order.
                informacoes.RemoveAt(indexTipo);

                if (indexCampo != -1)
                    informacoes.RemoveAt(indexCampo);

                informacoes.RemoveAt(indexLabel);

                campoPersonalizadoProcessado.Add(campoPersonalizado);
            }

            return campoPersonalizadoProcessado;
        }

        public IEnumerable<CampoPersonalizado> CamposPersonalizados { get; private set; }
    }
}
