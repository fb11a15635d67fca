/*
 * Answers lookups and paged searches over per-state tables of NCM product codes and NBS service
 * codes read from IBPT files. A state's table is loaded on first access, gets its two zero-code
 * placeholder entries added if missing, and is then cached by IBGE state code in _listaIbpt. The
 * search methods build a filter that prefers code-prefix matches and falls back to
 * accent-insensitive description matches, then page the cached list. The constructor registers the
 * zip-based file factory before any IBPTFileFactory.Create call in this class runs.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS
{
    public class NCMNBSService : DomainService<NCMNBSService>, INCMNBSService
    {
        /// <summary>
        /// Cache keyed by IBGE state code. Each state is filled once per instance and is never
        /// refreshed or removed, so later file changes are not seen here except the zero codes this
        /// class adds itself.
        /// </summary>
        readonly IDictionary<int, NCMNBSArquivo> _listaIbpt;

        public NCMNBSService()
        {
            _listaIbpt = new Dictionary<int, NCMNBSArquivo>();
            IBPTFileFactory.SetCurrent(new IBPTZipFileFactory());
        }
        /// <summary>
        /// The Add call guarantees the key exists, so the lookup below finds the cached entry
        /// rather than falling back to a default.
        /// </summary>
        private NCMNBSArquivo ObterListaArquivoIbpt(int codigoIbgeUf)
        {
            AddArquivoIbpt(codigoIbgeUf);

            return _listaIbpt.FirstOrDefault(x => x.Key == codigoIbgeUf).Value;
        }
        private void AddArquivoIbpt(int codigoIbgeUf)
        {
            if (!_listaIbpt.Any(x => x.Key == codigoIbgeUf))
            {
                NCMNBSArquivo listaArquivoIbpt;
                listaArquivoIbpt = CarregarArquivoIbpt(codigoIbgeUf);
                // Placeholders are inserted before caching, so every cached list holds both zero
                // codes or their file equivalents.
                AdicionarCodigoZeroSeNaoExistir(listaArquivoIbpt, codigoIbgeUf);
                _listaIbpt.Add(new KeyValuePair<int, NCMNBSArquivo>(
                    codigoIbgeUf, listaArquivoIbpt));
            }
        }
        /// <summary>
        /// The IBGE code is turned into the state abbreviation (Sigla), which keys the dictionary
        /// returned by Read(). If no entry matches, arquivoIpbt is null when it is passed to the
        /// constructor.
        /// </summary>
        private static NCMNBSArquivo CarregarArquivoIbpt(int codigoIbgeUf)
        {
            string numeroIBPT;
            numeroIBPT = ((UF)UFValueObjectService.ObterPorCodigoIbge(
                codigoIbgeUf)).Sigla;
            string[] arquivoIpbt;
            IBPTFileFactory.Create().Read().TryGetValue(numeroIBPT, out
                arquivoIpbt);
            return new NCMNBSArquivo(arquivoIpbt);
        }
        private void AdicionarCodigoZeroSeNaoExistir(NCMNBSArquivo arquivoIbpt,
             int codigoIbgeUf)
        {
            // NCM placeholder: type "0", eight-zero code. The NBS placeholder below uses type "1"
            // and code "00"; ObterNbsCodigoZero builds the same NBS values.
            AdicionarNcmNbsCodigoZeroSeNaoExistir(arquivoIbpt, codigoIbgeUf,
                FluentFactory<NCMNBSFactory>.Init()
                .SetarTipo("0").SetarCodigo("00000000").SetarFonte("Fonte Própria")
                .SetarDescricao("Item cuja operação não pôde ser classificada segundo a tabela NCM/SH." )
                .Criar());
            AdicionarNcmNbsCodigoZeroSeNaoExistir(arquivoIbpt, codigoIbgeUf,
                FluentFactory<NCMNBSFactory>.Init()
                .SetarTipo("1").SetarCodigo("00").SetarFonte("Fonte Própria")
                .SetarDescricao("Serviço ou item que não tem produto." ).Criar());
        }
        private void AdicionarNcmNbsCodigoZeroSeNaoExistir(NCMNBSArquivo arquivoIbpt,
             int codigoIbgeUf, NCMNBS ncmNbs)
        {
            // Presence is checked by code only; an existing entry with that code is kept as-is
            // whatever its description.
            if (arquivoIbpt.Lista.Any(x => x.Codigo.Equals(ncmNbs.Codigo)))
                return;

            // The file record is written before the in-memory list is changed, so both hold the
            // placeholder.
            AtualizarArquivoIBPTCodigoZero(ncmNbs, codigoIbgeUf);
            arquivoIbpt.AdicionarNcmNbsCodigoZero(ncmNbs);
        }
        /// <summary>
        /// Only codes that parse to zero pass the assertion: "00000000" and "00" parse to 0, while
        /// "0101" parses to 101 and is rejected. UpdateRecord receives the state abbreviation, the
        /// code, whether the item is NBS, and its file form.
        /// </summary>
        public virtual void AtualizarArquivoIBPTCodigoZero(NCMNBS ncmNbs,
             int codigoIbgeUf)
        {
            int ncmCodigo;
            ncmCodigo = 0;
            int.TryParse(ncmNbs.Codigo, out ncmCodigo);
            AssertionConcern.AssertArgumentEquals((object)ncmCodigo, (object)0,
                string.Format(Messages.exception_Invalido, "Código",
                typeof(NCMNBS).Name));
            string numeroIBPT;
            numeroIBPT = ((UF)UFValueObjectService.ObterPorCodigoIbge(
                codigoIbgeUf)).Sigla;
            IBPTFileFactory.Create().UpdateRecord(numeroIBPT, ncmNbs.Codigo,
                ncmNbs is NBS, ncmNbs.ToArquivo());
        }
        /// <summary>
        /// Pages are numbered from 1, and the Page is built only from the current slice, not a
        /// total count.
        /// </summary>
        public virtual IPage<NCMNBS> PesquisarNCMNBS(string informacao, int
             codigoIbgeUf, short pagina = 1, short tamanho = 30)
        {
            Func<NCMNBS, bool> filtro;
            filtro = ObterFiltroNCMNBS(informacao, codigoIbgeUf);
            IEnumerable<NCMNBS> listaResponse;
            listaResponse = ObterListaResposta(codigoIbgeUf, pagina, tamanho,
                filtro);
            return new Page<NCMNBS>(pagina, (int)tamanho, listaResponse);
        }
        public virtual IPage<NCMNBS> PesquisarNBS(string informacao, int
             codigoIbgeUf, short pagina = 1, short tamanho = 30)
        {
            Func<NCMNBS, bool> filtro;
            filtro = ObterFiltroNBS(informacao, codigoIbgeUf);
            IEnumerable<NCMNBS> listaResponse;
            listaResponse = ObterListaResposta(codigoIbgeUf, pagina, tamanho,
                filtro);
            return new Page<NCMNBS>(pagina, (int)tamanho, listaResponse);
        }
        public virtual IPage<NCMNBS> PesquisarNCM(string informacao, int
             codigoIbgeUf, short pagina = 1, short tamanho = 30)
        {
            Func<NCMNBS, bool> filtro;
            filtro = ObterFiltroNCM(informacao, codigoIbgeUf);
            IEnumerable<NCMNBS> listaResponse;
            listaResponse = ObterListaResposta(codigoIbgeUf, pagina, tamanho,
                filtro);
            return new Page<NCMNBS>(pagina, (int)tamanho, listaResponse);
        }
        private IEnumerable<NCMNBS> ObterListaResposta(int codigoIbgeUf, short
             pagina, short tamanho, Func<NCMNBS, bool> filtro)
        {
            NCMNBSArquivo listaArquivoIbpt;
            listaArquivoIbpt = ObterListaArquivoIbpt(codigoIbgeUf);
            // Example: pagina 3 with tamanho 30 skips 60 matches and takes the next 30. A pagina
            // of 0 or less gives a negative skip, which Skip treats as zero.
            return listaArquivoIbpt.Lista.Where(filtro).Skip(tamanho *
                (pagina - 1)).Take(tamanho).ToList();
        }
        private Func<NCMNBS, bool> ObterFiltroNCMNBS(string informacao,
             int codigoIbgeUf)
        {
            var informacaoPesquisa = HelperString.RemoveDiacritics(
                informacao).ToLower();
            // The whole cached list is scanned once to count prefix matches, and the chosen filter
            // scans it again. For example, "8471" hits codes and filters by prefix, while
            // "parafuso" starts no code, so descriptions are searched instead.
            if (ObterQuantidadeDeNCMNBS(x => (x.Codigo.ToString()).StartsWith(
                informacaoPesquisa), codigoIbgeUf) > 0)
                return x => (x.Codigo.ToString()).StartsWith(informacaoPesquisa
                    );

            return x => HelperString.RemoveDiacritics(x.Descricao).ToLower(
                ).Contains(informacaoPesquisa);
        }
        private Func<NCMNBS, bool> ObterFiltroNBS(string informacao, int
             codigoIbgeUf)
        {
            var informacaoPesquisa = HelperString.RemoveDiacritics(
                informacao).ToLower();
            // The type test is inside the count as well, so a prefix match on an NCM code alone
            // does not stop the NBS search from falling back to descriptions.
            if (ObterQuantidadeDeNCMNBS(x => x.Codigo.ToString().StartsWith(
                informacaoPesquisa) && x is NBS, codigoIbgeUf) > 0)
                return x => x.Codigo.ToString().StartsWith(informacaoPesquisa)
                    && x is NBS;

            return x => HelperString.RemoveDiacritics(x.Descricao).ToLower(
                ).Contains(informacaoPesquisa) && x is NBS;
        }
        private Func<NCMNBS, bool> ObterFiltroNCM(string informacao, int
            codigoIbgeUf)
        {
            var informacaoPesquisa = HelperString.RemoveDiacritics(
                informacao).ToLower();
            // Same rule as the NBS filter, restricted to NCM items in both the count and the
            // returned filter.
            if (ObterQuantidadeDeNCMNBS(x => x.Codigo.ToString().StartsWith(
                informacaoPesquisa) && x is NCM, codigoIbgeUf) > 0)
                return x => x.Codigo.ToString().StartsWith(informacaoPesquisa)
                    && x is NCM;

            return x => HelperString.RemoveDiacritics(x.Descricao).ToLower(
                ).Contains(informacaoPesquisa) && x is NCM;
        }
        public virtual NCMNBS ObterPorCodigo(string codigo, int codigoIbgeUf)
        {
            NCMNBSArquivo arquivoIbpt;
            arquivoIbpt = ObterListaArquivoIbpt(codigoIbgeUf);
            // Exact string equality: "0101" does not match "01010000". Returns null when no code
            // matches.
            return arquivoIbpt.Lista.FirstOrDefault(n => n.Codigo == codigo
                );
        }
        public virtual IEnumerable<NCMNBS> ObterPorCodigos(IEnumerable<string>
             codigos, int codigoIbgeUf)
        {
            NCMNBSArquivo arquivoIbpt;
            arquivoIbpt = ObterListaArquivoIbpt(codigoIbgeUf);
            // Results follow the file's order, not the order of codigos, and a code repeated in
            // codigos still yields its item once.
            return arquivoIbpt.Lista.Where(x => codigos.Contains(x.Codigo)).ToList();
        }
        public virtual IEnumerable<NCMNBS> ObterTodos(int codigoIbgeUf)
        {
            NCMNBSArquivo arquivoIbpt;
            arquivoIbpt = ObterListaArquivoIbpt(codigoIbgeUf);
            // Returns the cached entry's Lista without ToList, unlike the other lookups.
            return arquivoIbpt.Lista;
        }
        private long ObterQuantidadeDeNCMNBS(Func<NCMNBS, bool> filtro, int
            codigoIbgeUf)
        {
            NCMNBSArquivo arquivoIbpt;
            arquivoIbpt = ObterListaArquivoIbpt(codigoIbgeUf);
            // Used only by the filter builders to choose between code-prefix and description
            // matching.
            return arquivoIbpt.Lista.Count(filtro);
        }
        /// <summary>
        /// Builds a fresh NBS placeholder without touching the cache or the file. Its values must
        /// stay equal to those added in AdicionarCodigoZeroSeNaoExistir.
        /// </summary>
        public virtual NCMNBS ObterNbsCodigoZero()
        {
            return FluentFactory<NCMNBSFactory>.Init().SetarTipo("1").SetarCodigo(
                "00").SetarFonte("Fonte Própria").SetarDescricao(
                "Serviço ou item que não tem produto.").Criar();
        }
    }
}
