/*
 * Writes a small dBase III table into a fresh temporary folder. It then checks that DbfContext
 * lists the folder's tables and fields and maps the rows onto objects through a saved field
 * relation. The constructor creates the folder and switches the current culture to pt-BR. Dispose
 * restores the culture and deletes the folder with everything in it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TalriBex.Dbf.Framework.Context;
using TalriBex.Dbf.Framework.Models;
using Xunit;

namespace Suite.Tests.TalriBex
{
    public class DbfContextTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own folder, since xUnit builds one instance
        /// per test.
        /// </summary>
        private readonly string _diretorio = Path.Combine(Path.GetTempPath(), "talribex-dbf-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor changes the culture, so this holds the
        /// original for Dispose.
        /// </summary>
        private readonly CultureInfo _cultura = CultureInfo.CurrentCulture;

        public DbfContextTests()
        {
            Directory.CreateDirectory(_diretorio);
            // The converter runs in Brazil; DbfContext reads decimals in the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = _cultura;
            Directory.Delete(_diretorio, true);
        }

        [Fact]
        public void A_dbf_file_is_read_into_objects_by_the_saved_field_relation()
        {
            EscreverDbf(Path.Combine(_diretorio, "CLIENTES.DBF"),
                        new[] { ("CODIGO", 'N', 5), ("NOME", 'C', 12), ("LIMITE", 'N', 8) },
                        new[] { new[] { "7", "JOSÉ", "12.50" }, new[] { "8", "ANA", "3" } });
            // A non-DBF file in the folder must not show up among the table names.
            File.WriteAllText(Path.Combine(_diretorio, "LEIAME.TXT"), "");

            var context = new DbfContext(_diretorio, "SimplesNacional", false, "Comercio");
            var relacao = new Relacao().SetarRelacao("CLIENTES", nameof(ClienteDbf));
            relacao.AdicionarRelacaoCampo("CODIGO", "Codigo");
            // The lower-case nome still fills the Nome property, as the assertion on names shows.
            relacao.AdicionarRelacaoCampo("NOME", "nome");
            relacao.AdicionarRelacaoCampo("LIMITE", "Limite");

            // Table names come back without their extension.
            Assert.Equal(new[] { "CLIENTES" }, context.ObterNomeArquivos());
            Assert.Equal(new[] { "CODIGO", "NOME", "LIMITE" }, context.ObterCampos("CLIENTES"));
            var clientes = context.ObterDados<ClienteDbf>(relacao).ToList();

            Assert.Equal(new[] { 7, 8 }, clientes.Select(c => c.Codigo));
            Assert.Equal(new[] { "JOSÉ", "ANA" }, clientes.Select(c => c.Nome));
            Assert.Equal(new[] { 12.50m, 3m }, clientes.Select(c => c.Limite));
        }

        public class ClienteDbf
        {
            public int Codigo { get; set; }
            public string Nome { get; set; }
            public decimal Limite { get; set; }
        }

        /// <summary>
        /// Writes a dBase III table: 32-byte header, 32-byte field descriptors, 0x0D, then fixed-width
        /// records that start with the deletion flag, and 0x1A at the end.
        /// </summary>
        private static void EscreverDbf(string caminho, (string nome, char tipo, int tamanho)[] campos, string[][] registros)
        {
            // Record size is the deletion flag plus every field width: 1 + 5 + 12 + 8 = 26 for the
            // table above. The header is 32 + 3 × 32 + 1 = 129.
            var tamanhoRegistro = 1 + campos.Sum(c => c.tamanho);
            var tamanhoCabecalho = 32 + 32 * campos.Length + 1;

            using (var escritor = new BinaryWriter(File.Create(caminho)))
            {
                escritor.Write(new byte[] { 0x03, 124, 1, 1 });
                escritor.Write((uint)registros.Length);
                escritor.Write((ushort)tamanhoCabecalho);
                escritor.Write((ushort)tamanhoRegistro);
                // Twenty zero bytes fill the header to 32 bytes: 4 + 4 + 2 + 2 + 20. BinaryWriter
                // writes the counts little-endian.
                escritor.Write(new byte[20]);

                foreach (var (nome, tipo, tamanho) in campos)
                {
                    // Each descriptor is 11 + 1 + 4 + 1 + 15 = 32 bytes, so names must fit in 11
                    // characters.
                    escritor.Write(Encoding.ASCII.GetBytes(nome.PadRight(11, '\0')));
                    escritor.Write((byte)tipo);
                    escritor.Write(new byte[4]);
                    escritor.Write((byte)tamanho);
                    escritor.Write(new byte[15]);
                }

                escritor.Write((byte)0x0D);

                foreach (var registro in registros)
                {
                    // A space marks the record as not deleted.
                    escritor.Write((byte)' ');
                    for (var i = 0; i < campos.Length; i++)
                    {
                        // UTF-8 makes JOSÉ five bytes, padded with seven spaces to 12. A value
                        // longer than its field makes the padding count negative, and Repeat
                        // throws.
                        var bytes = Encoding.UTF8.GetBytes(registro[i]);
                        escritor.Write(bytes.Concat(Enumerable.Repeat((byte)' ', campos[i].tamanho - bytes.Length)).ToArray());
                    }
                }

                escritor.Write((byte)0x1A);
            }
        }
    }
}
