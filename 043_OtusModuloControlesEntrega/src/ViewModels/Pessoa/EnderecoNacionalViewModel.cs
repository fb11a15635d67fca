/*
 * Edits a Brazilian address, adding CEP, municipality and UF to the fields kept by the base class,
 * and can fill them from a CEP lookup. PesquisarCepCommand runs the lookup, which writes street,
 * district and a new municipality; the municipality's setter then copies its UF into Uf. Any
 * failure shows the error and clears Cep. The two mapping overrides handle CEP and municipality
 * before the base class handles the shared fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class EnderecoNacionalViewModel : EnderecoViewModel
    {
        #region Ctor

        public EnderecoNacionalViewModel(EnderecoDto dto) : base(dto)
        {
            PesquisarCepCommand = new DelegateCommand<string>(PesquisarCep, PodePesquisarCep);
            RemoverMunicipioCommand = new DelegateCommand(RemoverMunicipio, PodeRemoverMunicipio);
        }

        #endregion

        #region Commands

        public ICommand<string> PesquisarCepCommand { get; set; }

        public ICommand RemoverMunicipioCommand { get; set; }

        #endregion

        /// <summary>
        /// Built anew on each read. A pick from the named list view is assigned to Municipio, which
        /// also refreshes Uf.
        /// </summary>
        public ISelecaoCommandParameter MunicipioCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio => Municipio = municipio, true);
            }
        }

        private void RemoverMunicipio()
        {
            // A null object instead of null, so NomeMunicipio and PodeRemoverMunicipio can
            // recognise the cleared state. AlterouMunicipio still reads its UF.
            Municipio = new MunicipioDtoNull();
        }

        private bool PodeRemoverMunicipio()
        {
            return !HelperObject.Is<MunicipioDtoNull>(Municipio);
        }

        public bool InformouCepComLogradouro
        {
            get { return GetProperty(() => InformouCepComLogradouro); }
            set { SetProperty(() => InformouCepComLogradouro, value); }
        }

        private bool PodePesquisarCep(string cep)
        {
            // Needs exactly 8 characters: "01310100" enables the search, while a masked
            // "01310-100" has 9 and does not.
            return !string.IsNullOrWhiteSpace(cep) && cep.Length.Equals(8);
        }

        #region Propriedades Forms

        public string Cep
        {
            get { return GetProperty(() => Cep); }
            set
            {
                SetProperty(() => Cep, value);
            }
        }

        public MunicipioDto Municipio
        {
            get { return GetProperty(() => Municipio); }
            set { SetProperty(() => Municipio, value, AlterouMunicipio); }
        }

        /// <summary>
        /// Runs after Municipio is set. It refreshes the bound name and copies the municipality's
        /// UF into Uf, so Municipio must not be null here.
        /// </summary>
        private void AlterouMunicipio()
        {
            RaisePropertyChanged(() => NomeMunicipio);

            Uf = Municipio.UF;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Município' é obrigatório.")]
        public string NomeMunicipio
        {
            // Empty for both null and MunicipioDtoNull, so the Required check reports the field as
            // missing after a removal.
            get { return HelperObject.IsNull(Municipio) || HelperObject.Is<MunicipioDtoNull>(Municipio) ? string.Empty : Municipio.Nome; }
        }

        public UFDto Uf
        {
            get { return GetProperty(() => Uf); }
            set { SetProperty(() => Uf, value, AlterouUf); }
        }

        private void AlterouUf()
        {
            RaisePropertyChanged(() => SiglaUf);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'UF' é obrigatório.")]
        public string SiglaUf
        {
            get { return HelperObject.IsNull(Uf) ? string.Empty : Uf.Sigla; }
        }

        #endregion

        #region Funções

        private void PesquisarCep(string cep)
        {
            try
            {
                // The loader is hidden in finally, so it closes whether the lookup succeeds or
                // throws.
                LoaderProcessoService.MostrarLoader(@"Pesquisando endereço pelo CEP...");

                // The ViaCEP factory and the proxy are set again on every search before the query
                // service is created.
                ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
                ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());
                var consulta = ConsultaCepServiceFactory.Create();
                OnConsultouCepEvent(consulta.ObterCep(HelperString.RemoveDiacritics(cep)));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
                // Handles every failure, including the invalid-CEP exception. Fields written
                // before the failure keep their new values.
                Cep = string.Empty;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private void OnConsultouCepEvent(CepInfo cepInfo)
        {
            // Throws before any field is touched, so PesquisarCep treats an invalid CEP like any
            // other failure.
            if (HelperObject.Is<CepInvalido>(cepInfo))
            {
                throw new Exception(@"CEP inválido ou não encontrado.");
            }

            Logradouro = cepInfo.Logradouro;
            Bairro = cepInfo.Bairro;
            // Builds a fresh municipality, with UF and country, from the lookup. Assigning it sets
            // Uf through AlterouMunicipio.
            Municipio = new MunicipioDto
            {
                Nome = cepInfo.Municipio.Nome.ToStringEmptyWhenNull(),
                CodigoIbge = cepInfo.Municipio.CodigoIbge,
                UF = new UFDto
                {
                    Nome = cepInfo.Municipio.Uf.Nome,
                    Sigla = cepInfo.Municipio.Uf.Sigla,
                    CodigoIbge = cepInfo.Municipio.Uf.CodigoIbge,
                    Pais = new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises.PaisDto
                    {
                        Nome = cepInfo.Municipio.Uf.Pais.Nome.ToStringEmptyWhenNull(),
                        CodigoBacen = cepInfo.Municipio.Uf.Pais.CodigoBacen
                    }
                }
            };

            if (!string.IsNullOrWhiteSpace(Logradouro))
            {
                // Flipped rather than set to true, so it changes on every lookup that returns a
                // street: false becomes true on the first, then true becomes false on the second.
                InformouCepComLogradouro = !InformouCepComLogradouro;
            }
        }
        #endregion

        public override string Tipo
        {
            get
            {
                return "Endereço principal";
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The Municipio setter already derives Uf, and Uf is then set from the same value.
            // Dto.Municipio must not be null.
            Cep = Dto.Cep;
            Municipio = Dto.Municipio;
            Uf = Dto.Municipio.UF;

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var enderecoDto = dto as EnderecoDto;

            if (HelperObject.IsNull(enderecoDto))
            {
                return;
            }

            enderecoDto.Cep = Cep;
            // UF is not written separately, because it travels inside the municipality.
            enderecoDto.Municipio = Municipio;

            base.AtualizarDto(ref enderecoDto);
        }
    }
}
