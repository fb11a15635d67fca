/*
 * Builds the header record "10" of a fixed-width fiscal file and collects the child records that
 * go with it. Children are added through the Adicionar methods, which enqueue a new default
 * instance built from the given record into thread-safe queues. The read properties return a
 * sorted list of each queue's contents. The getters for Cgcmf, Fax, DataInicial and DataFinal call
 * Erros.Add when a value is invalid or missing, so Layout, which reads them, also records these
 * messages. Registro88Ean is derived on demand from the Registro75 entries when
 * EscriturarRegistro88Ean is set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    /// <summary>
    /// Header record that owns the collections of child records and renders its own line through
    /// Layout.
    /// </summary>
    public sealed class Registro10Default : Registro, IRegistro10
    {
        /// <summary>
        /// Backing field for Cgcmf; it is checked only when the property is read, never when it is
        /// set.
        /// </summary>
        private string _cgcmf;
        /// <summary>
        /// Left at default(DateTime) until set; the getters treat that value as "not informed".
        /// </summary>
        private DateTime _dataInicial;
        private DateTime _dataFinal;
        private string _fax;

        /// <summary>
        /// One ConcurrentQueue per child record type, so Adicionar calls may run on several threads
        /// without locking; readers get a sorted copy, not the queue.
        /// </summary>
        private readonly ConcurrentQueue<IRegistro50> _registro50;
        private readonly ConcurrentQueue<IRegistro51> _registro51;
        private readonly ConcurrentQueue<IRegistro53> _registro53;
        private readonly ConcurrentQueue<IRegistro54> _registro54;
        private readonly ConcurrentQueue<IRegistro55> _registro55;
        private readonly ConcurrentQueue<IRegistro56> _registro56;
        private readonly ConcurrentQueue<IRegistro57> _registro57;
        private readonly ConcurrentQueue<IRegistro60M> _registro60M;
        private readonly ConcurrentQueue<IRegistro60R> _registro60R;
        private readonly ConcurrentQueue<IRegistro61> _registro61;
        private readonly ConcurrentQueue<IRegistro61R> _registro61R;
        private readonly ConcurrentQueue<IRegistro70> _registro70;
        private readonly ConcurrentQueue<IRegistro71> _registro71;
        private readonly ConcurrentQueue<IRegistro74> _registro74;
        private readonly ConcurrentQueue<IRegistro75> _registro75;
        private readonly ConcurrentQueue<string> _produtosServicosEmpresaReferencias;
        private readonly ConcurrentQueue<IRegistro76> _registro76;
        private readonly ConcurrentQueue<IRegistro77> _registro77;
        private readonly ConcurrentQueue<IRegistro85> _registro85;
        private readonly ConcurrentQueue<IRegistro86> _registro86;

        /// <summary>
        /// Every queue is created here, so each read property returns an empty list rather than
        /// null when nothing was added.
        /// </summary>
        public Registro10Default()
        {
            _registro50 = new ConcurrentQueue<IRegistro50>();
            _registro51 = new ConcurrentQueue<IRegistro51>();
            _registro53 = new ConcurrentQueue<IRegistro53>();
            _registro54 = new ConcurrentQueue<IRegistro54>();
            _registro55 = new ConcurrentQueue<IRegistro55>();
            _registro56 = new ConcurrentQueue<IRegistro56>();
            _registro57 = new ConcurrentQueue<IRegistro57>();
            _registro60M = new ConcurrentQueue<IRegistro60M>();
            _registro60R = new ConcurrentQueue<IRegistro60R>();
            _registro61 = new ConcurrentQueue<IRegistro61>();
            _registro61R = new ConcurrentQueue<IRegistro61R>();
            _registro70 = new ConcurrentQueue<IRegistro70>();
            _registro71 = new ConcurrentQueue<IRegistro71>();
            _registro74 = new ConcurrentQueue<IRegistro74>();
            _registro75 = new ConcurrentQueue<IRegistro75>();
            _produtosServicosEmpresaReferencias = new ConcurrentQueue<string>();
            _registro76 = new ConcurrentQueue<IRegistro76>();
            _registro77 = new ConcurrentQueue<IRegistro77>();
            _registro85 = new ConcurrentQueue<IRegistro85>();
            _registro86 = new ConcurrentQueue<IRegistro86>();
        }

        /// <summary>
        /// Record type code; Layout writes it as the first two numeric positions.
        /// </summary>
        public override string REG => "10";

        public string Cgcmf
        {
            get
            {
                // Validation runs on every read, so each read of an invalid value calls Erros.Add
                // again.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cgcmf))
                    Erros.Add("Campo CGC/MF inválido.");
                return _cgcmf;
            }
            set => _cgcmf = value;
        }

        public string InscricaoEstadual { get; set; }
        public string NomeDoContribuinte { get; set; }
        public string Municipio { get; set; }
        public string UnidadeDaFederacao { get; set; }
        public string Fax
        {
            get
            {
                // Null, empty or whitespace-only values are reported; the value is still returned
                // unchanged.
                if (string.IsNullOrWhiteSpace(_fax))
                    Erros.Add("Campo Fax não foi informado.");
                return _fax;
            }
            set => _fax = value;
        }

        public DateTime DataInicial
        {
            get
            {
                // Only the date part is compared, so any value on 0001-01-01, whatever its time,
                // counts as not informed.
                if (_dataInicial.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data inicial não foi informado.");
                return _dataInicial;
            }
            set => _dataInicial = value;
        }

        public DateTime DataFinal
        {
            get
            {
                // Same missing-date rule as DataInicial; the order of DataInicial and DataFinal is
                // not checked against each other.
                if (_dataFinal.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data final não foi informado.");
                return _dataFinal;
            }
            set => _dataFinal = value;
        }

        public IdentificacaoDaEstruturaDoArquivoMagneticoEntregue CodigoDaIdentificacaoDaEstruturaDoArquivoMagneticoEntregue { get; set; }
        public DescricaoDoCodigoDaNaturezaDasOperacoes CodigoDaIdentificacaoDaNaturezaDasOperacoesInformadas { get; set; }
        public Finalidade CodigoDaFinalidadeDoArquivoMagnetico { get; set; }

        public IRegistro11 Registro11 { get; set; }

        /// <summary>
        /// Replaces any existing Registro11 with a fresh default instance; earlier data in it is
        /// lost.
        /// </summary>
        public void CriarRegistro11() => Registro11 = new Registro11Default();

        /// <summary>
        /// Each read sorts the queue and copies the result with ToList, so the caller gets a list
        /// that later enqueues do not change. OrderBy is stable, so records with equal dates keep
        /// the order they were added in.
        /// </summary>
        public IEnumerable<IRegistro50> Registro50 => _registro50.OrderBy(ordem => ordem.DataDeEmissaoOuRecebimento).ToList();

        /// <summary>
        /// The new instance is not attached; it appears in Registro50 only after it is passed to
        /// AdicionarRegistro50.
        /// </summary>
        public IRegistro50 CriarRegistro50() => new Registro50Default();

        /// <summary>
        /// Stores a Registro50Default constructed from the argument, not the argument itself.
        /// </summary>
        public void AdicionarRegistro50(IRegistro50 registro50) =>
            _registro50.Enqueue(new Registro50Default(registro50));

        public IEnumerable<IRegistro51> Registro51 => _registro51.OrderBy(ordem => ordem.DataDeEmissaoRecebimento).ToList();

        public IRegistro51 CriarRegistro51() => new Registro51Default();

        public void AdicionarRegistro51(IRegistro51 registro51) =>
            _registro51.Enqueue(new Registro51Default(registro51));

        public IEnumerable<IRegistro53> Registro53 => _registro53.OrderBy(ordem => ordem.DataDeEmissaoRecebimento).ToList();

        public IRegistro53 CriarRegistro53() => new Registro53Default();

        public void AdicionarRegistro53(IRegistro53 registro53) =>
            _registro53.Enqueue(new Registro53Default(registro53));

        /// <summary>
        /// Composite order: by Cnpj, then Serie, then Numero, then NumeroDoItem, so all items of
        /// one document end up together, ordered by item.
        /// </summary>
        public IEnumerable<IRegistro54> Registro54 => _registro54.OrderBy(ordem => ordem.Cnpj).ThenBy(ordem => ordem.Serie).ThenBy(ordem => ordem.Numero).ThenBy(ordem => ordem.NumeroDoItem).ToList();

        public IRegistro54 CriarRegistro54() => new Registro54Default();

        public void AdicionarRegistro54(IRegistro54 registro54) =>
            _registro54.Enqueue(new Registro54Default(registro54));

        /// <summary>
        /// Ordered only by DataDaGnre; records with equal dates keep their insertion order.
        /// </summary>
        public IEnumerable<IRegistro55> Registro55 => _registro55.OrderBy(x => x.DataDaGnre).ToList();

        public IRegistro55 CriarRegistro55() => new Registro55Default();

        public void AdicionarRegistro55(IRegistro55 registro55) =>
            _registro55.Enqueue(new Registro55Default(registro55));

        /// <summary>
        /// Same four-key grouping as Registro54, but the first key is Cnpjcpf.
        /// </summary>
        public IEnumerable<IRegistro56> Registro56 => _registro56.OrderBy(ordem => ordem.Cnpjcpf).ThenBy(ordem => ordem.Serie).ThenBy(ordem => ordem.Numero).ThenBy(ordem => ordem.NumeroDoItem).ToList();

        public IRegistro56 CriarRegistro56() => new Registro56Default();

        public void AdicionarRegistro56(IRegistro56 registro56) =>
            _registro56.Enqueue(new Registro56Default(registro56));

        public IEnumerable<IRegistro57> Registro57 => _registro57.OrderBy(ordem => ordem.Cnpj).ThenBy(ordem => ordem.Serie).ThenBy(ordem => ordem.Numero).ThenBy(ordem => ordem.NumeroDoItem).ToList();

        public IRegistro57 CriarRegistro57() => new Registro57Default();

        public void AdicionarRegistro57(IRegistro57 registro57) =>
            _registro57.Enqueue(new Registro57Default(registro57));

        /// <summary>
        /// Ordered by issue date, then serial number, then subtype, so records of one date and one
        /// serial number sit together.
        /// </summary>
        public IEnumerable<IRegistro60M> Registro60M => _registro60M.OrderBy(ordem => ordem.DataDeEmissao).ThenBy(ordem => ordem.NumeroDeSerieDeFabricacao).ThenBy(ordem => ordem.Subtipo).ToList();

        public IRegistro60M CriarRegistro60M() => new Registro60MDefault();

        public void AdicionarRegistro60M(IRegistro60M registro60M) =>
            _registro60M.Enqueue(new Registro60MDefault(registro60M));

        /// <summary>
        /// Ordered by month/year, then by item code, so each period lists its items together.
        /// </summary>
        public IEnumerable<IRegistro60R> Registro60R => _registro60R.OrderBy(ordem => ordem.MesEAnoDeEmissao).ThenBy(ordem => ordem.CodigoDaMercadoriaProdutoOuServico).ToList();

        public IRegistro60R CriarRegistro60R() => new Registro60RDefault();

        public void AdicionarRegistro60R(IRegistro60R registro60R) =>
            _registro60R.Enqueue(new Registro60RDefault(registro60R));

        public IEnumerable<IRegistro61> Registro61 => _registro61.OrderBy(ordem => ordem.DataDeEmissao).ToList();

        public IRegistro61 CriarRegistro61() => new Registro61Default();

        public void AdicionarRegistro61(IRegistro61 registro61) =>
            _registro61.Enqueue(new Registro61Default(registro61));

        /// <summary>
        /// Sorts by CodigoDoProduto passed through ToInt, not by the text itself.
        /// </summary>
        public IEnumerable<IRegistro61R> Registro61R => _registro61R.OrderBy(ordem => ordem.CodigoDoProduto.ToInt()).ToList();

        public IRegistro61R CriarRegistro61R() => new Registro61RDefault();

        public void AdicionarRegistro61R(IRegistro61R registro61R) =>
            _registro61R.Enqueue(new Registro61RDefault(registro61R));

        public IEnumerable<IRegistro70> Registro70 => _registro70.OrderBy(ordem => ordem.DataDeEmissaoUtilizacao).ToList();

        public IRegistro70 CriarRegistro70() => new Registro70Default();

        public void AdicionarRegistro70(IRegistro70 registro70) =>
            _registro70.Enqueue(new Registro70Default(registro70));

        public IEnumerable<IRegistro71> Registro71 => _registro71.OrderBy(ordem => ordem.DataDeEmissao).ToList();

        public IRegistro71 CriarRegistro71() => new Registro71Default();

        public void AdicionarRegistro71(IRegistro71 registro71) =>
            _registro71.Enqueue(new Registro71Default(registro71));

        /// <summary>
        /// Same ToInt-based product ordering as Registro61R.
        /// </summary>
        public IEnumerable<IRegistro74> Registro74 => _registro74.OrderBy(ordem => ordem.CodigoDoProduto.ToInt()).ToList();

        public IRegistro74 CriarRegistro74() => new Registro74Default();

        public void AdicionarRegistro74(IRegistro74 registro74) =>
            _registro74.Enqueue(new Registro74Default(registro74));

        /// <summary>
        /// Product-code order via ToInt. This list is also the source Registro88Ean is built from.
        /// </summary>
        public IEnumerable<IRegistro75> Registro75 => _registro75.OrderBy(ordem => ordem.CodigoDoProdutoOuServico.ToInt()).ToListEmptyWhenNull();

        public IRegistro75 CriarRegistro75() => new Registro75Default();

        public void AdicionarRegistro75(IRegistro75 registro75) =>
            _registro75.Enqueue(new Registro75Default(registro75));

        /// <summary>
        /// Stored as given, with no sorting and no duplicate check.
        /// </summary>
        public void AdicionarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia) =>
            _produtosServicosEmpresaReferencias.Enqueue(produtoServicoEmpresaReferencia);

        /// <summary>
        /// Returns the queue itself rather than a sorted copy. Enumerating a ConcurrentQueue walks
        /// a snapshot in insertion order.
        /// </summary>
        public IEnumerable<string> ProdutoServicoEmpresaReferencias => _produtosServicosEmpresaReferencias;

        /// <summary>
        /// Ordered by date, then by Numero.
        /// </summary>
        public IEnumerable<IRegistro76> Registro76 => _registro76.OrderBy(ordem => ordem.DataDeEmissaoRecebimento).ThenBy(ordem => ordem.Numero).ToList();

        public IRegistro76 CriarRegistro76() => new Registro76Default();

        public void AdicionarRegistro76(IRegistro76 registro76) =>
            _registro76.Enqueue(new Registro76Default(registro76));

        /// <summary>
        /// Like Registro56, with Subserie added between Serie and Numero.
        /// </summary>
        public IEnumerable<IRegistro77> Registro77 => _registro77.OrderBy(ordem => ordem.Cnpjcpf).ThenBy(ordem => ordem.Serie).ThenBy(ordem => ordem.Subserie).ThenBy(ordem => ordem.Numero).ThenBy(ordem => ordem.NumeroDoItem).ToList();

        public IRegistro77 CriarRegistro77() => new Registro77Default();

        public void AdicionarRegistro77(IRegistro77 registro77) =>
            _registro77.Enqueue(new Registro77Default(registro77));

        /// <summary>
        /// Ordered by declaration date, then declaration number, then issue date.
        /// </summary>
        public IEnumerable<IRegistro85> Registro85 => _registro85.OrderBy(ordem => ordem.DataDaDeclaracao).ThenBy(ordem => ordem.DeclaracaoDeExportacao).ThenBy(ordem => ordem.DataDaEmissao).ToList();

        public IRegistro85 CriarRegistro85() => new Registro85Default();

        public void AdicionarRegistro85(IRegistro85 registro85) =>
            _registro85.Enqueue(new Registro85Default(registro85));

        /// <summary>
        /// Ordered by registration date, then registration number, then issue date.
        /// </summary>
        public IEnumerable<IRegistro86> Registro86 => _registro86.OrderBy(ordem => ordem.DataDoRegistro).ThenBy(ordem => ordem.RegistroDeExportacao).ThenBy(ordem => ordem.DataDeEmissao).ToList();

        public IRegistro86 CriarRegistro86() => new Registro86Default();

        public void AdicionarRegistro86(IRegistro86 registro86) =>
            _registro86.Enqueue(new Registro86Default(registro86));

        /// <summary>
        /// Controls whether Registro88Ean yields anything; while false, it is empty.
        /// </summary>
        public bool EscriturarRegistro88Ean { get; set; }

        /// <summary>
        /// Recomputed on every read, so it reflects the Registro75 entries present at that moment.
        /// </summary>
        public IEnumerable<IRegistro88Ean> Registro88Ean => ProcessarRegistro88Ean();

        private bool ValidarCodigoBarras(string codigoBarras)
        {
            var tamanho = codigoBarras.ToStringEmptyWhenNull().Length;
            return tamanho == 8 || tamanho >= 12 && tamanho <= 14;
        }

        private IEnumerable<IRegistro88Ean> ProcessarRegistro88Ean()
        {
            if (!EscriturarRegistro88Ean)
                return Enumerable.Empty<IRegistro88Ean>();

            // Keeps the Registro75 entries with an accepted barcode and groups them by Id. For
            // each Id it takes the entry with the latest DataFinal. First cannot fail, because
            // every group has at least one element. On equal DataFinal, the stable descending sort
            // keeps the entry that came first in Registro75's product-code order.
            var by = Registro75.Where(x => ValidarCodigoBarras(x.CodigoDeBarra)).GroupBy(x => x.Id).Select(x => x.OrderByDescending(i => i.DataFinal).First());

            // A concurrent queue is used because the parallel loop below enqueues from several
            // threads at once.
            var registros88Ean = new ConcurrentQueue<IRegistro88Ean>();

            // Items are mapped in parallel, so the order in which they are enqueued is not fixed.
            Parallel.ForEach(by, registro75 =>
            {
                registros88Ean.Enqueue(CriaRegistro88Ean(registro75));
            });

            // Re-sorts by product code via ToInt, so the parallel step does not affect the output
            // order. The result is copied to a list.
            return registros88Ean.OrderBy(ordem => ordem.CodigoDoProdutoOuServico.ToInt()).ToList();
        }

        /// <summary>
        /// Copies the product code, description, unit and barcode from the Registro75 into a new
        /// Registro88EanDefault.
        /// </summary>
        private IRegistro88Ean CriaRegistro88Ean(IRegistro75 registro75) =>
            new Registro88EanDefault
            {
                CodigoDoProdutoOuServico = registro75.CodigoDoProdutoOuServico,
                Descricao = registro75.Descricao,
                UnidadeDeMedidaDeComercializacao = registro75.UnidadeDeMedidaDeComercializacao,
                CodigoDeBarras = registro75.CodigoDeBarra
            };

        /// <summary>
        /// Builds the line by concatenating fixed-width fields. The fields other than the two dates
        /// take 2+14+14+35+30+2+10+1+1+1 = 110 positions. It reads Cgcmf, Fax, DataInicial and
        /// DataFinal through their getters, so each call also runs their checks and may add to
        /// Erros. Diacritics are removed from the name and the municipality before they are padded.
        /// The three enum codes are cast to int and written as one digit each.
        /// </summary>
        public override string Layout()
        {
            return $"" +
                   $"{REG.FormatarNumericoSintegra(2, true)}" +
                   $"{Cgcmf.FormatarNumericoSintegra(14, true)}" +
                   $"{InscricaoEstadual.FormatarAlfanumericoSintegra(14, true)}" +
                   $"{HelperString.RemoveDiacritics(NomeDoContribuinte).FormatarAlfanumericoSintegra(35, true)}" +
                   $"{HelperString.RemoveDiacritics(Municipio).FormatarAlfanumericoSintegra(30, true)}" +
                   $"{UnidadeDaFederacao.FormatarAlfanumericoSintegra(2, true)}" +
                   $"{Fax.FormatarNumericoSintegra(10, true)}" +
                   $"{DataInicial.FormatarDataSintegra()}" +
                   $"{DataFinal.FormatarDataSintegra()}" +
                   $"{((int)CodigoDaIdentificacaoDaEstruturaDoArquivoMagneticoEntregue).FormatarNumericoSintegra(1)}" +
                   $"{((int)CodigoDaIdentificacaoDaNaturezaDasOperacoesInformadas).FormatarNumericoSintegra(1)}" +
                   $"{((int)CodigoDaFinalidadeDoArquivoMagnetico).FormatarNumericoSintegra(1)}";
        }
    }
}
