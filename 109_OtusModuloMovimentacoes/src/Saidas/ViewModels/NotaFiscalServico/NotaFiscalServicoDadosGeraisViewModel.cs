/*
 * Backs a form that edits part of a MovimentacaoDto: a work-site block (description, registration
 * fields, address), event dates, a second property block with its own address, a list of
 * referenced documents added by access key, and several enum-backed selection lists.
 * ProjectedAsViewModel copies the DTO into bindable properties and builds the lists, and
 * AtualizarDto writes them back into fresh nested DTOs. The two address blocks follow the same
 * pattern: a CEP lookup command fills street, district and municipality, and setting a
 * municipality pushes its UF into a UF property. A MunicipioDtoNull null object marks "no
 * municipality", and AtualizarDto relies on it to decide whether an address is written at all.
 */
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    /// <summary>
    /// Property values live in the base class's GetProperty/SetProperty store, so every setter here
    /// goes through change notification, and setters given a callback cascade into other
    /// properties.
    /// </summary>
    public class NotaFiscalServicoDadosGeraisViewModel : ViewModelDtoBase<MovimentacaoDto>
    {
        #region Propriedades

        /// <summary>
        /// Created at construction, unlike most other selection lists, which are only built in
        /// ProjectedAsViewModel; it is released in Dispose.
        /// </summary>
        public Lista<KeyValuePair<string, OrgaoGovernamental>> OrgaosGovernamentais { get; protected set; } = new Lista<KeyValuePair<string, OrgaoGovernamental>>();

        /// <summary>
        /// Filled from the DTO in ProjectedAsViewModel and by AdicionarDocumentoChaveAcesso; its
        /// Itens are handed back to the DTO in AtualizarDto.
        /// </summary>
        public Lista<DocumentoFiscalReferenciadoDto> DocumentosFiscaisReferenciados { get; protected set; } = new Lista<DocumentoFiscalReferenciadoDto>();

        #endregion

        #region Construtores

        /// <summary>
        /// Creates no commands, so every command property stays null when this constructor is used.
        /// </summary>
        public NotaFiscalServicoDadosGeraisViewModel() { }

        /// <summary>
        /// Wires each command to its action and, except for document removal, a can-execute check
        /// that reads current property values.
        /// </summary>
        public NotaFiscalServicoDadosGeraisViewModel(MovimentacaoDto dto) : base(dto)
        {
            PesquisarCepCommand = new DelegateCommand<string>(PesquisarCep, PodePesquisarCep);
            RemoverMunicipioCommand = new DelegateCommand(RemoverMunicipio, PodeRemoverMunicipio);
            AdicionarDocumentoChaveAcessoCommand = new DelegateCommand(AdicionarDocumentoChaveAcesso, PodeAdicionarDocumentoChaveAcesso);
            RemoverDocumentoFiscalReferenciadoCommand = new DelegateCommand<object>(RemoverDocumentoFiscalReferenciado);
            PesquisarCepImovelCommand = new DelegateCommand<string>(PesquisarCepImovel, PodePesquisarCepImovel);
            RemoverMunicipioImovelCommand = new DelegateCommand(RemoverMunicipioImovel, PodeRemoverMunicipioImovel);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Each lookup reconfigures the static factory, creates a service and resolves the CEP with
        /// diacritics removed. Any exception, including the one OnConsultouCepEvent throws for an
        /// unknown CEP, is shown to the user and clears Cep, so a failed lookup leaves the field
        /// empty.
        /// </summary>
        private void PesquisarCep(string cep)
        {
            try
            {
                // The factory is set through static calls, so this configuration is shared with
                // PesquisarCepImovel, which repeats the same setup before its own lookup.
                ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
                ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());
                IConsultaCepService consultaCepService = ConsultaCepServiceFactory.Create();

                OnConsultouCepEvent(consultaCepService.ObterCep(cep.RemoveDiacritics()));
            }
            catch (Exception exception)
            {
                exception.ShowLastException(string.Empty, false, false);
                Cep = string.Empty;
            }
        }
        
        /// <summary>
        /// Throws for a CepInvalido result so that PesquisarCep's catch handles lookup failures and
        /// unknown CEPs the same way. It builds a new MunicipioDto with nested UF and country
        /// copied field by field, and assigning Municipio runs AlterouMunicipio, which also updates
        /// Uf and SiglaUf.
        /// </summary>
        private void OnConsultouCepEvent(CepInfo cepInfo)
        {
            if (cepInfo.Is<CepInvalido>())
            {
                throw new Exception("CEP inválido ou não encontrado.");
            }

            Logradouro = cepInfo.Logradouro;
            Bairro = cepInfo.Bairro;
            Municipio = new MunicipioDto()
            {
                Nome = cepInfo.Municipio.Nome.ToStringEmptyWhenNull(),
                CodigoIbge = cepInfo.Municipio.CodigoIbge,
                UF = new UFDto()
                {
                    Nome = cepInfo.Municipio.Uf.Nome,
                    Sigla = cepInfo.Municipio.Uf.Sigla,
                    CodigoIbge = cepInfo.Municipio.Uf.CodigoIbge,
                    Pais = new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises.PaisDto()
                    {
                        Nome = cepInfo.Municipio.Uf.Pais.Nome.ToStringEmptyWhenNull(),
                        CodigoBacen = cepInfo.Municipio.Uf.Pais.CodigoBacen
                    }
                }
            };
        }

        /// <summary>
        /// Enables the lookup only for an exact length of 8 characters: "01310100" passes, while
        /// "01310-100" (9 characters), null and whitespace do not.
        /// </summary>
        private bool PodePesquisarCep(string cep)
        {
            return (string.IsNullOrWhiteSpace(cep)) ? false : cep.Length.Equals(8);
        }

        /// <summary>
        /// Assigns the null object instead of null, so NomeMunicipio returns empty and AtualizarDto
        /// skips writing the work-site address.
        /// </summary>
        private void RemoverMunicipio()
        {
            Municipio = new MunicipioDtoNull();
        }

        /// <summary>
        /// Disabled while the null object is already set, so removal is offered only after a real
        /// municipality is chosen.
        /// </summary>
        private bool PodeRemoverMunicipio()
        {
            return !Municipio.Is<MunicipioDtoNull>();
        }

        /// <summary>
        /// Wraps the typed or selected key in a new referenced document, then clears ChaveAcesso,
        /// which disables this command again until another key is entered.
        /// </summary>
        private void AdicionarDocumentoChaveAcesso()
        {
            DocumentosFiscaisReferenciados.Adicionar(new DocumentoFiscalReferenciadoDto() { ChaveAcesso = ChaveAcesso });
            ChaveAcesso = string.Empty;
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so a key made only of spaces still enables adding.
        /// </summary>
        private bool PodeAdicionarDocumentoChaveAcesso()
        {
            return !string.IsNullOrEmpty(ChaveAcesso);
        }

        /// <summary>
        /// The view passes an untyped parameter; a null or a value of another type becomes null
        /// through the as cast and is ignored.
        /// </summary>
        private void RemoverDocumentoFiscalReferenciado(object obj)
        {
            DocumentoFiscalReferenciadoDto documentoReferenciado = obj as DocumentoFiscalReferenciadoDto;

            if (documentoReferenciado.IsNull())
            {
                return;
            }

            DocumentosFiscaisReferenciados.Remover(documentoReferenciado);
        }

        /// <summary>
        /// Same flow as PesquisarCep, but results go to the property address fields, and a failure
        /// clears CepImovel instead of Cep.
        /// </summary>
        private void PesquisarCepImovel(string cep)
        {
            try
            {
                ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
                ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());
                IConsultaCepService consultaCepService = ConsultaCepServiceFactory.Create();

                OnConsultouCepImovelEvent(consultaCepService.ObterCep(cep.RemoveDiacritics()));
            }
            catch (Exception exception)
            {
                exception.ShowLastException(string.Empty, false, false);
                CepImovel = string.Empty;
            }
        }

        /// <summary>
        /// Mirrors OnConsultouCepEvent for the property block; assigning MunicipioImovel runs
        /// AlterouMunicipioImovel, which sets UfImovel.
        /// </summary>
        private void OnConsultouCepImovelEvent(CepInfo cepInfo)
        {
            if (cepInfo.Is<CepInvalido>())
            {
                throw new Exception("CEP inválido ou não encontrado.");
            }

            LogradouroImovel = cepInfo.Logradouro;
            BairroImovel = cepInfo.Bairro;
            MunicipioImovel = new MunicipioDto()
            {
                Nome = cepInfo.Municipio.Nome.ToStringEmptyWhenNull(),
                CodigoIbge = cepInfo.Municipio.CodigoIbge,
                UF = new UFDto()
                {
                    Nome = cepInfo.Municipio.Uf.Nome,
                    Sigla = cepInfo.Municipio.Uf.Sigla,
                    CodigoIbge = cepInfo.Municipio.Uf.CodigoIbge,
                    Pais = new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises.PaisDto()
                    {
                        Nome = cepInfo.Municipio.Uf.Pais.Nome.ToStringEmptyWhenNull(),
                        CodigoBacen = cepInfo.Municipio.Uf.Pais.CodigoBacen
                    }
                }
            };
        }

        /// <summary>
        /// Same eight-character rule as PodePesquisarCep, applied to the property CEP.
        /// </summary>
        private bool PodePesquisarCepImovel(string cep)
        {
            return (string.IsNullOrWhiteSpace(cep)) ? false : cep.Length.Equals(8);
        }

        /// <summary>
        /// Resets to the null object, which makes AtualizarDto leave DadosImovel.Endereco unset.
        /// </summary>
        private void RemoverMunicipioImovel()
        {
            MunicipioImovel = new MunicipioDtoNull();
        }

        private bool PodeRemoverMunicipioImovel()
        {
            return !MunicipioImovel.Is<MunicipioDtoNull>();
        }

        #endregion

        #region Propriedades Commands Parameter

        /// <summary>
        /// Builds a new parameter on every read. It opens the outgoing-movement list view, accepts
        /// a row only when its type is NFS_e and its situation code equals 2, and shows the given
        /// message centered otherwise. The chosen row's access key goes into ChaveAcesso, ready for
        /// AdicionarDocumentoChaveAcessoCommand.
        /// </summary>
        public ISelecaoCommandParameter NFeCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<MovimentacaoBaseDto>("MovimentacaoSaidaListaView",
                    nfse => {ChaveAcesso = nfse.ChaveAcesso;},
                    new ValidateParameter<MovimentacaoBaseDto>(x => x.Tipo == TipoMovimentacao.NFS_e && x.Situacao.Codigo.Equals(2), "Informe uma NFS-e concluída!", HorizontalAlignment.Center));
            }
        }

        /// <summary>
        /// A municipality picked in the list view is assigned through the Municipio setter, so the
        /// name and UF cascade follows just as it does for a CEP lookup.
        /// </summary>
        public ISelecaoCommandParameter MunicipioCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio => Municipio = municipio, true);
            }
        }

        #endregion

        #region Propriedades

        public string Cep
        {
            get { return GetProperty(() => Cep); }
            set { SetProperty(() => Cep, value); }
        }

        #endregion

        #region Propriedades Endereço Obra

        /// <summary>
        /// The change callback keeps NomeMunicipio, Uf and SiglaUf in step with the chosen
        /// municipality.
        /// </summary>
        public MunicipioDto Municipio
        {
            get { return GetProperty(() => Municipio); }
            set { SetProperty(() => Municipio, value, AlterouMunicipio); }
        }

        /// <summary>
        /// NomeMunicipio is computed, so it needs an explicit notification. Copying the
        /// municipality's UF into Uf then triggers AlterouUf, which notifies SiglaUf.
        /// </summary>
        private void AlterouMunicipio()
        {
            RaisePropertyChanged(() => NomeMunicipio);
            Uf = Municipio.UF;
        }

        public string NomeMunicipio
        {
            get
            {
                // Treats both null and the null object as "no municipality" and returns an empty
                // string for either.
                return (Municipio.IsNull() || Municipio.Is<MunicipioDtoNull>()) ? string.Empty : Municipio.Nome;
            }
        }

        /// <summary>
        /// Set from the municipality, not chosen on its own; its callback keeps SiglaUf current.
        /// </summary>
        public UFDto Uf
        {
            get { return GetProperty(() => Uf); }
            set { SetProperty(() => Uf, value, AlterouUf); }
        }

        private void AlterouUf()
        {
            RaisePropertyChanged(() => SiglaUf);
        }

        public string SiglaUf
        {
            get
            {
                // Returns an empty string when no UF is set, so bindings never receive null.
                return (!Uf.IsNull()) ? Uf.Sigla : string.Empty;
            }
        }

        #endregion

        public string DescricaoObra
        {
            get { return GetProperty(() => DescricaoObra); }
            set { SetProperty(() => DescricaoObra, value); }
        }

        public string Cno
        {
            get { return GetProperty(() => Cno); }
            set { SetProperty(() => Cno, value); }
        }

        /// <summary>
        /// Checking "not applicable" clears Cno. Unchecking it does not restore the previous value.
        /// </summary>
        public bool CnoNaoSeAplica
        {
            get { return GetProperty(() => CnoNaoSeAplica); }
            set { SetProperty(() => CnoNaoSeAplica, value, () => { if (value) { Cno = string.Empty; } }); }
        }

        public string Art
        {
            get { return GetProperty(() => Art); }
            set { SetProperty(() => Art, value); }
        }

        /// <summary>
        /// Same rule as CnoNaoSeAplica: setting it to true clears Art.
        /// </summary>
        public bool ArtNaoSeAplica
        {
            get { return GetProperty(() => ArtNaoSeAplica); }
            set { SetProperty(() => ArtNaoSeAplica, value, () => { if (value) { Art = string.Empty; } }); }
        }

        public string Logradouro
        {
            get { return GetProperty(() => Logradouro); }
            set { SetProperty(() => Logradouro, value); }
        }

        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Complemento
        {
            get { return GetProperty(() => Complemento); }
            set { SetProperty(() => Complemento, value); }
        }

        public string Bairro
        {
            get { return GetProperty(() => Bairro); }
            set { SetProperty(() => Bairro, value); }
        }

        public string IdEvento
        {
            get { return GetProperty(() => IdEvento); }
            set { SetProperty(() => IdEvento, value); }
        }

        public string DescricaoEvento
        {
            get { return GetProperty(() => DescricaoEvento); }
            set { SetProperty(() => DescricaoEvento, value); }
        }

        /// <summary>
        /// Holds DateTime.MinValue when the DTO had no event data; that value is written back
        /// unchanged by AtualizarDto.
        /// </summary>
        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        /// <summary>
        /// Derived from the selected operation type through AtualizarDeveReferenciarNotas. It is
        /// never written to the DTO.
        /// </summary>
        public bool DeveReferenciarNotas
        {
            get { return GetProperty(() => DeveReferenciarNotas); }
            set { SetProperty(() => DeveReferenciarNotas, value); }
        }

        /// <summary>
        /// Input buffer for the next referenced document. It is filled by typing or by the NFe
        /// selection, and cleared after each add.
        /// </summary>
        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public ICommand RemoverMunicipioCommand { get; set; }

        public DateTime DataInicioObra
        {
            get { return GetProperty(() => DataInicioObra); }
            set { SetProperty(() => DataInicioObra, value); }
        }

        /// <summary>
        /// Null until ProjectedAsViewModel creates and fills it; Dispose also releases this list.
        /// </summary>
        public Lista<KeyValuePair<string, TiposOperacao>> TiposOperacao { get; set; }

        public ICommand AdicionarDocumentoChaveAcessoCommand { get; set; }

        public ICommand<object> RemoverDocumentoFiscalReferenciadoCommand { get; set; }

        public bool VendaGovernamental
        {
            get { return GetProperty(() => VendaGovernamental); }
            set { SetProperty(() => VendaGovernamental, value); }
        }

        /// <summary>
        /// Like the other enum lists below, it is built and positioned on the DTO's value in
        /// ProjectedAsViewModel, and its selected value is read back in AtualizarDto.
        /// </summary>
        public Lista<KeyValuePair<string, TiposModoPrestacao>> TiposModoPrestacao { get; set; }

        public Lista<KeyValuePair<string, TiposVinculoPrestacao>> TiposVinculoPrestacao { get; set; }

        public Lista<KeyValuePair<string, TiposFomentoPrestador>> TiposFomentoPrestador { get; set; }

        public Lista<KeyValuePair<string, TiposFomentoTomador>> TiposFomentoTomador { get; set; }

        public Lista<KeyValuePair<string, TiposMovimentacaoBens>> TiposMovimentacaoBens { get; set; }

        public Lista<KeyValuePair<string, TiposMdic>> TiposMdic { get; set; }

        /// <summary>
        /// The property block fields below follow the work-site address pattern, with their own CEP
        /// lookup, municipality and UF.
        /// </summary>
        public string InscricaoFiscalImovel
        {
            get { return GetProperty(() => InscricaoFiscalImovel); }
            set { SetProperty(() => InscricaoFiscalImovel, value); }
        }

        public string CodigoCib
        {
            get { return GetProperty(() => CodigoCib); }
            set { SetProperty(() => CodigoCib, value); }
        }

        public string CepImovel
        {
            get { return GetProperty(() => CepImovel); }
            set { SetProperty(() => CepImovel, value); }
        }

        public string LogradouroImovel
        {
            get { return GetProperty(() => LogradouroImovel); }
            set { SetProperty(() => LogradouroImovel, value); }
        }

        public string NumeroImovel
        {
            get { return GetProperty(() => NumeroImovel); }
            set { SetProperty(() => NumeroImovel, value); }
        }

        public string ComplementoImovel
        {
            get { return GetProperty(() => ComplementoImovel); }
            set { SetProperty(() => ComplementoImovel, value); }
        }

        public string BairroImovel
        {
            get { return GetProperty(() => BairroImovel); }
            set { SetProperty(() => BairroImovel, value); }
        }

        /// <summary>
        /// The change callback keeps NomeMunicipioImovel, UfImovel and SiglaUfImovel in step.
        /// </summary>
        public MunicipioDto MunicipioImovel
        {
            get { return GetProperty(() => MunicipioImovel); }
            set { SetProperty(() => MunicipioImovel, value, AlterouMunicipioImovel); }
        }

        /// <summary>
        /// Notifies the computed name, then copies the UF, which in turn notifies SiglaUfImovel
        /// through AlterouUfImovel.
        /// </summary>
        private void AlterouMunicipioImovel()
        {
            RaisePropertyChanged(() => NomeMunicipioImovel);
            UfImovel = MunicipioImovel.UF;
        }

        public string NomeMunicipioImovel
        {
            get
            {
                // Returns an empty string for both null and MunicipioDtoNull.
                return (MunicipioImovel.IsNull() || MunicipioImovel.Is<MunicipioDtoNull>()) ? string.Empty : MunicipioImovel.Nome;
            }
        }

        public UFDto UfImovel
        {
            get { return GetProperty(() => UfImovel); }
            set { SetProperty(() => UfImovel, value, AlterouUfImovel); }
        }

        private void AlterouUfImovel()
        {
            RaisePropertyChanged(() => SiglaUfImovel);
        }

        public string SiglaUfImovel
        {
            get
            {
                // Returns an empty string when UfImovel is null.
                return (!UfImovel.IsNull()) ? UfImovel.Sigla : string.Empty;
            }
        }

        #region Métodos ViewModel

        /// <summary>
        /// Copies the DTO into the bindable properties and builds the selection lists. DadosObra
        /// and DadosImovel are dereferenced directly, while DadosEvento may be null. Municipio and
        /// MunicipioImovel are assigned last in their blocks, and their callbacks then derive the
        /// UF properties.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DescricaoObra = Dto.DadosObra.DescricaoObra.ToStringEmptyWhenNull();
            Cno = Dto.DadosObra.Cno.ToStringEmptyWhenNull();
            CnoNaoSeAplica = Dto.DadosObra.CnoNaoSeAplica;
            Art = Dto.DadosObra.Art.ToStringEmptyWhenNull();
            ArtNaoSeAplica = Dto.DadosObra.ArtNaoSeAplica;
            Logradouro = Dto.DadosObra.Endereco.Logradouro.ToStringEmptyWhenNull();
            Numero = Dto.DadosObra.Endereco.Numero.ToStringEmptyWhenNull();
            Complemento = Dto.DadosObra.Endereco.Complemento.ToStringEmptyWhenNull();
            Bairro = Dto.DadosObra.Endereco.Bairro.ToStringEmptyWhenNull();
            Cep = Dto.DadosObra.Endereco.Cep.ToStringEmptyWhenNull();
            Municipio = Dto.DadosObra.Endereco.Municipio;
            // When DadosEvento is null the whole null-conditional chain yields null, so the ??
            // turns it into an empty string, and the dates below become DateTime.MinValue.
            IdEvento = Dto.DadosEvento?.IdEvento.ToStringEmptyWhenNull() ?? string.Empty;
            DescricaoEvento = Dto.DadosEvento?.DescricaoEvento.ToStringEmptyWhenNull() ?? string.Empty;
            DataInicial = Dto.DadosEvento?.DataInicial ?? DateTime.MinValue;
            DataFinal = Dto.DadosEvento?.DataFinal ?? DateTime.MinValue;
            DataInicioObra = Dto.DadosObra.DataInicio;
            VendaGovernamental = Dto.VendaGovernamental;
            // Appends the DTO's documents to the list created at construction.
            DocumentosFiscaisReferenciados.Adicionar(Dto.DocumentosFiscaisReferenciados);
            TiposOperacao = new Lista<KeyValuePair<string, TiposOperacao>>();
            TiposOperacao.Adicionar(HelperEnum.ObterParDeValores<TiposOperacao>());
            // The subscription is made before Posicionar, so a selection change made while
            // positioning on the DTO's operation type also updates DeveReferenciarNotas.
            TiposOperacao.WhenAlterouItemSelecionado.Subscribe(x => AtualizarDeveReferenciarNotas((int)x.Value));
            TiposOperacao.Posicionar(a => a.Value.Equals(Dto.TipoOperacao));
            OrgaosGovernamentais.Adicionar(HelperEnum.ObterParDeValores<OrgaoGovernamental>());
            // Selects the first item before searching for the DTO's value, so the first item is
            // the starting selection; the search then matches by integer value.
            OrgaosGovernamentais.PosicionarNoPrimeiro();
            OrgaosGovernamentais.Posicionar(x => (int)x.Value == (int)Dto.OrgaoGovernamental);
            TiposModoPrestacao = new Lista<KeyValuePair<string, TiposModoPrestacao>>();
            TiposModoPrestacao.Adicionar(HelperEnum.ObterParDeValores<TiposModoPrestacao>());
            TiposModoPrestacao.Posicionar(a => a.Value.Equals(Dto.TipoModoPrestacao));
            TiposVinculoPrestacao = new Lista<KeyValuePair<string, TiposVinculoPrestacao>>();
            TiposVinculoPrestacao.Adicionar(HelperEnum.ObterParDeValores<TiposVinculoPrestacao>());
            TiposVinculoPrestacao.Posicionar(a => a.Value.Equals(Dto.TipoVinculoPrestacao));
            TiposFomentoPrestador = new Lista<KeyValuePair<string, TiposFomentoPrestador>>();
            TiposFomentoPrestador.Adicionar(HelperEnum.ObterParDeValores<TiposFomentoPrestador>());
            TiposFomentoPrestador.Posicionar(a => a.Value.Equals(Dto.TipoFomentoPrestador));
            TiposFomentoTomador = new Lista<KeyValuePair<string, TiposFomentoTomador>>();
            TiposFomentoTomador.Adicionar(HelperEnum.ObterParDeValores<TiposFomentoTomador>());
            TiposFomentoTomador.Posicionar(a => a.Value.Equals(Dto.TipoFomentoTomador));
            TiposMovimentacaoBens = new Lista<KeyValuePair<string, TiposMovimentacaoBens>>();
            TiposMovimentacaoBens.Adicionar(HelperEnum.ObterParDeValores<TiposMovimentacaoBens>());
            TiposMovimentacaoBens.Posicionar(a => a.Value.Equals(Dto.TipoMovimentacaoBens));
            TiposMdic = new Lista<KeyValuePair<string, TiposMdic>>();
            TiposMdic.Adicionar(HelperEnum.ObterParDeValores<TiposMdic>());
            TiposMdic.Posicionar(a => a.Value.Equals(Dto.TipoMdic));
            InscricaoFiscalImovel = Dto.DadosImovel.InscricaoFiscalImovel.ToStringEmptyWhenNull();
            CodigoCib = Dto.DadosImovel.CodigoCib.ToStringEmptyWhenNull();
            LogradouroImovel = Dto.DadosImovel.Endereco.Logradouro.ToStringEmptyWhenNull();
            NumeroImovel = Dto.DadosImovel.Endereco.Numero.ToStringEmptyWhenNull();
            ComplementoImovel = Dto.DadosImovel.Endereco.Complemento.ToStringEmptyWhenNull();
            BairroImovel = Dto.DadosImovel.Endereco.Bairro.ToStringEmptyWhenNull();
            CepImovel = Dto.DadosImovel.Endereco.Cep.ToStringEmptyWhenNull();
            MunicipioImovel = Dto.DadosImovel.Endereco.Municipio;
        }

        /// <summary>
        /// Sets DeveReferenciarNotas and returns it. For example, a value of 2 or 3 gives true, and
        /// 1 gives false. The subscription ignores the return value.
        /// </summary>
        private bool AtualizarDeveReferenciarNotas(int tipoOperacao)
        {
            return DeveReferenciarNotas = tipoOperacao == 2 || tipoOperacao == 3;
        }

        /// <summary>
        /// Does nothing unless the DTO is a MovimentacaoDto. It replaces DadosObra, DadosEvento and
        /// DadosImovel with new objects on every call, so fields not set here are reset to their
        /// defaults. It then passes the typed model to the base implementation.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            MovimentacaoDto model = dto as MovimentacaoDto;

            if (model.IsNull())
            {
                return;
            }

            model.DadosObra = new DadosObraDto()
            {
                DescricaoObra = DescricaoObra.ToStringEmptyWhenNull(),
                Cno = Cno.ToStringEmptyWhenNull(),
                CnoNaoSeAplica = CnoNaoSeAplica,
                Art = Art.ToStringEmptyWhenNull(),
                ArtNaoSeAplica = ArtNaoSeAplica,
                DataInicio = DataInicioObra
            };

            // The work-site address is written only when a real municipality is set. Otherwise
            // Endereco keeps whatever default the new DadosObraDto gives it, and the street,
            // number and CEP fields are dropped.
            if (!Municipio.Is<MunicipioDtoNull>())
            {
                model.DadosObra.Endereco = new EnderecoDto()
                {
                    Logradouro = Logradouro.ToStringEmptyWhenNull(),
                    Numero = Numero.ToStringEmptyWhenNull(),
                    Complemento = Complemento.ToStringEmptyWhenNull(),
                    Bairro = Bairro.ToStringEmptyWhenNull(),
                    Cep = Cep.ToStringEmptyWhenNull(),
                    Municipio = Municipio
                };
            }

            // Always created, even if the DTO had none, so an untouched form saves empty strings
            // and MinValue dates.
            model.DadosEvento = new DadosEventoDto()
            {
                IdEvento = IdEvento.ToStringEmptyWhenNull(),
                DescricaoEvento = DescricaoEvento.ToStringEmptyWhenNull(),
                DataInicial = DataInicial,
                DataFinal = DataFinal
            };

            // Assigns the list's Itens as read from it, so the DTO receives exactly what the list
            // returns and nothing more.
            model.DocumentosFiscaisReferenciados = DocumentosFiscaisReferenciados.Itens;
            model.VendaGovernamental = VendaGovernamental;
            // Each enum value comes from the item currently selected in its list, so the lists
            // must have been built by ProjectedAsViewModel first.
            model.TipoOperacao = TiposOperacao.ItemSelecionado.Value;
            model.OrgaoGovernamental = OrgaosGovernamentais.ItemSelecionado.Value;
            model.TipoModoPrestacao = TiposModoPrestacao.ItemSelecionado.Value;
            model.TipoVinculoPrestacao = TiposVinculoPrestacao.ItemSelecionado.Value;
            model.TipoFomentoPrestador = TiposFomentoPrestador.ItemSelecionado.Value;
            model.TipoFomentoTomador = TiposFomentoTomador.ItemSelecionado.Value;
            model.TipoMovimentacaoBens = TiposMovimentacaoBens.ItemSelecionado.Value;
            model.TipoMdic = TiposMdic.ItemSelecionado.Value;
            model.DadosImovel = new DadosImovelDto()
            {
                InscricaoFiscalImovel = InscricaoFiscalImovel.ToStringEmptyWhenNull(),
                CodigoCib = CodigoCib.ToStringEmptyWhenNull()
            };

            // Same rule as the work-site block: without a real municipality, no property address
            // is written.
            if (!MunicipioImovel.Is<MunicipioDtoNull>())
            {
                model.DadosImovel.Endereco = new EnderecoDto()
                {
                    Logradouro = LogradouroImovel.ToStringEmptyWhenNull(),
                    Numero = NumeroImovel.ToStringEmptyWhenNull(),
                    Complemento = ComplementoImovel.ToStringEmptyWhenNull(),
                    Bairro = BairroImovel.ToStringEmptyWhenNull(),
                    Cep = CepImovel.ToStringEmptyWhenNull(),
                    Municipio = MunicipioImovel
                };
            }

            base.AtualizarDto(ref model);
        }

        /// <summary>
        /// Disposes TiposOperacao, which holds the subscription made in ProjectedAsViewModel, and
        /// OrgaosGovernamentais, before the base class cleans up.
        /// </summary>
        public override void Dispose()
        {
            TiposOperacao.Dispose();
            OrgaosGovernamentais.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Like the other commands, assigned only by the constructor that takes a DTO.
        /// </summary>
        public ICommand<string> PesquisarCepCommand { get; set; }

        public ICommand<string> PesquisarCepImovelCommand { get; set; }

        public ICommand RemoverMunicipioImovelCommand { get; set; }

        #endregion
    }
}
