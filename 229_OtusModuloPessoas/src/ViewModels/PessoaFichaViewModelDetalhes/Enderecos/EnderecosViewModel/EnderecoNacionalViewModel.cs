/*
 * Domestic address view model with municipality, state abbreviation and CEP on top of the shared
 * address fields, plus a command that looks a CEP up through a lookup service. The constructor
 * configures the static service factory with its implementation and proxy before creating the
 * service it keeps. A lookup fills Logradouro, Bairro and Municipio, and Municipio's setter fills
 * MunicipioDescricao and UfSigla. A failed or invalid lookup shows the error and empties Cep.
 * Dispose drops the service reference.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using DevExpress.Mvvm;

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;

using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.EnderecosViewModel
{
    public class EnderecoNacionalViewModel : EnderecoViewModelBase
    {
        private IConsultaCepService _consultaCepService;

        public EnderecoNacionalViewModel(EnderecoDto enderecoDto) : base(enderecoDto)
        {
            // Implementation and proxy are set on the static factory before Create, because Create
            // builds from whatever the factory currently holds.
            ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
            ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());
            _consultaCepService = ConsultaCepServiceFactory.Create();
        }

        public SelecaoCommandParameter<MunicipioDto> MunicipioCommandParameter
        {
            // Each read builds a new parameter for "MunicipioListaView"; the chosen municipality
            // goes through the Municipio setter.
            get { return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", (municipio) => Municipio = municipio, true); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município' é obrigatório.")]
        public string MunicipioDescricao
        {
            get { return GetProperty(() => MunicipioDescricao); }
            set { SetProperty(() => MunicipioDescricao, value); }
        }

        public string UfSigla
        {
            get { return GetProperty(() => UfSigla); }
            set { SetProperty(() => UfSigla, value); }
        }

        public MunicipioDto Municipio
        {
            get { return GetProperty(() => Municipio); }
            // After the value is stored, the callback copies the municipality's name and its UF's
            // abbreviation into the two display fields.
            set { SetProperty(() => Municipio, value, () => { MunicipioDescricao = Municipio.Nome; UfSigla = Municipio.UF.Sigla; }); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Cep' é obrigatório.")]
        public string Cep
        {
            get { return GetProperty(() => Cep); }
            set { SetProperty(() => Cep, value); }
        }

        public ICommand<string> PesquisarCepCommand
        {
            // A new command is built on every read, with PodePesquisarCep deciding when it can
            // run.
            get { return new AsyncCommand<string>(PesquisarCep, PodePesquisarCep); }
        }

        /// <summary>
        /// The command is enabled only for non-blank text exactly 8 characters long: "01310100"
        /// passes, while "01310-100" has 9 characters and fails. Digits are not checked.
        /// </summary>
        private bool PodePesquisarCep(string cep)
        {
            if (string.IsNullOrWhiteSpace(cep))
            {
                return false;
            }

            return cep.Length.Equals(8);
        }

        private Task PesquisarCep(string cep)
        {
            // The body runs on the scheduler of the synchronization context that is current when
            // the command executes. Property setters, including those that raise change
            // notifications, therefore run on that context, and so does the lookup call.
            return Task.Factory.StartNew(() =>
                                         {
                                             try
                                             {
                                                 CepInfo cepInfo = _consultaCepService.ObterCep(cep);
                                                 // An invalid-CEP result is turned into an exception,
                                                 // so it takes the same path as service failures.
                                                 if (cepInfo.Is<CepInvalido>())
                                                 {
                                                     throw new Exception("CEP inválido ou não encontrado.");
                                                 }

                                                 Logradouro = cepInfo.Logradouro;
                                                 Bairro = cepInfo.Bairro;
                                                 // The municipality is assigned through its setter,
                                                 // so MunicipioDescricao and UfSigla follow.
                                                 Municipio = cepInfo.Municipio.ProjectedAsDto();
                                                 if (!string.IsNullOrWhiteSpace(Logradouro))
                                                 {
                                                     // The flag is flipped rather than set to true, so
                                                     // its value changes on every lookup that returns a
                                                     // street, including two such lookups in a row.
                                                     InformouCepComLogradouro = !InformouCepComLogradouro;
                                                 }
                                             }
                                             catch (Exception exception)
                                             {
                                                 exception.ShowLastException();
                                                 // Clearing Cep after showing the error leaves the
                                                 // required field empty, so the bad value is not
                                                 // kept.
                                                 Cep = string.Empty;
                                             }
                                         }, CancellationToken.None, TaskCreationOptions.None,
                                         TaskScheduler.FromCurrentSynchronizationContext());
        }

        public bool InformouCepComLogradouro
        {
            get { return GetProperty(() => InformouCepComLogradouro); }
            set { SetProperty(() => InformouCepComLogradouro, value); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            MunicipioDescricao = Dto.Municipio.Nome;
            // The Municipio setter also sets MunicipioDescricao and UfSigla from the DTO's
            // municipality.
            Municipio = Dto.Municipio;
            Cep = Dto.Cep;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var enderecoDto = dto as EnderecoDto;
            if (enderecoDto == null)
            {
                return;
            }

            // Municipality and CEP are written before the base call fills the shared fields.
            enderecoDto.Municipio = Municipio;
            enderecoDto.Cep = Cep;

            base.AtualizarDto(ref enderecoDto);
        }

        public override void Dispose()
        {
            base.Dispose();
            _consultaCepService = null;
        }
    }
}
