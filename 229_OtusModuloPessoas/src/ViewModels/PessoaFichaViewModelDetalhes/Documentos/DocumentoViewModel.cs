/*
 * Keeps a person's documents as a detail list, tracks which document types can still be added, and
 * writes the documents back onto a PessoaDto. The constructor seeds the offered types.
 * ProjectedAsViewModel then builds the list view model, whose fichas are created through
 * Instanciar. Each ficha receives the types still free, the registered numbers, the
 * duplicate-permission callback and the current authorizations. Gravar pulls the authorizations
 * out of the open ficha before saving, and AtualizarDto later copies them, with the CEI, RNTRC,
 * CPF and IE documents, onto the person.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos
{
    public class DocumentoViewModel : ViewModelDetalheBase<Documento, DocumentoListaManutencaoDetalhe, DocumentoFichaManutencaoDetalhe>
    {
        /// <summary>
        /// Offered document types, before the types already used by existing documents are
        /// subtracted in TiposDocumentoDisponiveis.
        /// </summary>
        protected List<TipoDocumento> TiposDocumento;
        private readonly IEnumerable<string> _documentosCadastrados;
        private readonly System.Func<AutorizacaoDto> _permitirDocumentoDuplicado;
        private IEnumerable<AutorizacaoDto> _autorizacoes;

        public DocumentoViewModel(IEnumerable<Documento> documentos, IEnumerable<string> documentosCadastrados, System.Func<AutorizacaoDto> permitirDocumentoDuplicado, IEnumerable<AutorizacaoDto> autorizacoes, params TipoDocumento[] tiposDocumento) : base(documentos.ToList())
        {
            _documentosCadastrados = documentosCadastrados;
            _permitirDocumentoDuplicado = permitirDocumentoDuplicado;
            _autorizacoes = autorizacoes;

            // Caller-supplied types come first, and IE, CEI, RNTRC and CPF are always appended
            // after them.
            var tipos = tiposDocumento.ToListEmptyWhenNull();
            tipos.Add(new IE());
            tipos.Add(new CEI());
            tipos.Add(new RNTRC());
            tipos.Add(new CPF());
            TiposDocumento = tipos;
        }

        public override void ProjectedAsViewModel()
        {
            ListaDetalheViewModel = new DocumentoListaManutencaoDetalhe(base.Dto);
            // Each ficha in the list is built by Instanciar, so it sees the available types as
            // they are at creation time.
            ListaDetalheViewModel.InstanciarFichas(Instanciar);
            base.RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        /// <summary>
        /// Adds one T when the option is selected and T is not yet offered, so repeated calls never
        /// duplicate it; deselecting removes every T.
        /// </summary>
        protected void ValidarDocumento<T>(bool tipoCadastroSelecionado) where T : TipoDocumento, new()
        {
            if (tipoCadastroSelecionado)
            {
                if (TiposDocumento.All(x => !x.Is<T>()))
                {
                    TiposDocumento.Add(new T());
                }
            }
            else
            {
                TiposDocumento.RemoveAll(x => x.Is<T>());
            }
        }

        protected override DocumentoFichaManutencaoDetalhe Instanciar(Documento dto)
        {
            // The ficha is projected right away so its properties are filled before the list shows
            // it.
            DocumentoFichaManutencaoDetalhe fichaDetalhe = new DocumentoFichaManutencaoDetalhe(dto, this.TiposDocumentoDisponiveis, _documentosCadastrados, _permitirDocumentoDuplicado, _autorizacoes);
            fichaDetalhe.ProjectedAsViewModel();
            return fichaDetalhe;
        }

        protected virtual IEnumerable<TipoDocumento> TiposDocumentoDisponiveis
        {
            get
            {
                var tipos = new List<TipoDocumento>(TiposDocumento);
                tipos.AddRange(Dto.Select(x => x.TipoDocumento));

                // A type used by an existing document appears twice and is dropped. For example,
                // offered IE, CEI, RNTRC, CPF plus an existing CPF document leaves IE, CEI and
                // RNTRC.
                return tipos.GroupBy(x => x.Codigo).Where(x => x.Count() == 1).Select(x => x.FirstOrDefault());
            }
        }

        protected override bool PodeAdicionar()
        {
            // Adding is blocked once every type is taken.
            return TiposDocumentoDisponiveis.Any();
        }
        protected override void Gravar()
        {
            // Authorizations granted for duplicate numbers in the open ficha are captured before
            // the base save runs.
            this._autorizacoes = base.FichaDetalheViewModel.ObterAutorizacoes();
            base.Gravar();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            // Any target other than a PessoaDto is left untouched.
            if (pessoa == null) { return; }

            pessoa.CadastroEspecificoINSS = this.ObterNumeroDocumento<CEI>();
            pessoa.Rntrc = this.ObterNumeroDocumento<RNTRC>();
		    pessoa.Cpf = this.ObterNumeroDocumento<CPF>();
            var ie = this.ObterDocumento<IE>();
            // A missing IE document becomes an IEDtoNull instead of null.
            pessoa.Ie = !ie.IsNull() ? new IEDto()
            {
                Numero = ie.Numero,
                Uf = ie.Uf
            } : new IEDtoNull();
            pessoa.Autorizacoes = this._autorizacoes;
            base.AtualizarDto(ref pessoa);
        }

        protected Documento ObterDocumento<T>()
        {
            // Returns the first document of type T, or null when there is none.
            return Dto.FirstOrDefault(x => x.TipoDocumento.Is<T>());
        }

        protected string ObterNumeroDocumento<T>()
        {
            // A missing document yields an empty string rather than null.
            return Dto.FirstOrDefault(x => x.TipoDocumento.Is<T>())?.Numero ?? string.Empty;
        }
    }
}
