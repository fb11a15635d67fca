/*
 * Blocks the caller until the database holds the records a conversion needs. The constructor
 * stores three read repositories, and the single method queries them through specifications until
 * a Pessoa of type Emitente, a Pessoa of type Consumidor, some UnidadeMedida and some
 * OperacaoFiscal all exist.
 */
using System.Linq;

namespace TalriBex.Framework.Services.Util
{
    public class ServidorService : Interfaces.Util.IServidorService
    {
        /// <summary>
        /// Queried twice per pass: once filtering by the Emitente subtype and once by Consumidor.
        /// </summary>
        private readonly MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa> _pessoaRepositoryRead;
        private readonly MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal> _operacaoFiscalRepositoryRead;
        /// <summary>
        /// Here and for OperacaoFiscal only existence matters, since the filters accept every row.
        /// </summary>
        private readonly MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> _unidadeMedidaRepositoryRead;
        public ServidorService(MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa> pessoaRepositoryRead, MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal> operacaoFiscalRepositoryRead, MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> unidadeMedidaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
        }
        public void VerificarPodeInicializarConversao()
        {
            // The for loop has an empty body and no pause, so each pass re-runs the queries until
            // all four Any() calls are true. The && chain short-circuits: with no Emitente stored,
            // the other three queries are skipped on that pass.
            for (; !(_pessoaRepositoryRead.Find(new MelriRa.Infrastructure.Data.Core.Specification.DirectSpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa>(p => p is MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Emitente)).Any() && _pessoaRepositoryRead.Find(new MelriRa.Infrastructure.Data.Core.Specification.DirectSpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa>(p => p is MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Consumidor)).Any() && _unidadeMedidaRepositoryRead.Find(new MelriRa.Infrastructure.Data.Core.Specification.DirectSpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>(u => true)).Any() && _operacaoFiscalRepositoryRead.Find(new MelriRa.Infrastructure.Data.Core.Specification.DirectSpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal>(o => true)).Any()););
        }
    }
}
