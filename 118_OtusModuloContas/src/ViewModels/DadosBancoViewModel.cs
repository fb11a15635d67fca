/*
 * Bank data view model for an account's agency: ProjectedAsViewModel copies the AgenciaDto into
 * bindable properties, the user edits them, and AtualizarDto writes them back into a ContaDto's
 * Agencia before deferring to the base class. A CEP search fills street, district and municipality
 * from a lookup service, and a municipality change cascades to the state and its sigla. The bank
 * is picked from a list or searched by name, and Banco and NomeBanco keep each other in step.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;

namespace Otus.Modulo.Contas.ViewModels
{
    public class DadosBancoViewModel : ViewModelDtoBase<AgenciaDto>
    {
        /// <summary>
        /// This constructor creates no commands, so PesquisarCepCommand and RemoverMunicipioCommand
        /// stay null on this path.
        /// </summary>
        public DadosBancoViewModel()
        {
            
        }

        public DadosBancoViewModel(AgenciaDto dto) : base(dto)
        {
            PesquisarCepCommand = new DelegateCommand<string>(PesquisarCep, PodePesquisarCep);
            RemoverMunicipioCommand = new DelegateCommand(RemoverMunicipio, PodeRemoverMunicipio);
        }

        /// <summary>
        /// Each search installs the ViaCEP factory and the system proxy before creating the
        /// service, strips diacritics from the input and hands the result to OnConsultouCepEvent;
        /// any failure, including the invalid-CEP exception thrown there, is shown to the user and
        /// clears Cep.
        /// </summary>
        private void PesquisarCep(string cep)
        {
            try
            {
                ConsultaCepServiceFactory.SetCurrent(new ConsultaViaCepServiceFactory());
                ConsultaCepServiceFactory.SetWebProxy(DadosSistema.ObterProxy());
                var servicoConsultaCep = ConsultaCepServiceFactory.Create();
                OnConsultouCepEvent(servicoConsultaCep.ObterCep(HelperString.RemoveDiacritics(cep)));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
                Cep = string.Empty;
            }
        }

        /// <summary>
        /// Allows a search only for a non-blank value of exactly 8 characters, so "12345678" passes
        /// while "12345-678" (9 characters) does not.
        /// </summary>
        private bool PodePesquisarCep(string cep)
        {
            if (!string.IsNullOrWhiteSpace(cep))
            {
                return cep.Length.Equals(8);
            }
            return false;
        }

        /// <summary>
        /// Each read builds a new selection parameter that opens MunicipioListaView and assigns the
        /// chosen municipality.
        /// </summary>
        public ISelecaoCommandParameter MunicipioCommandParameter => new SelecaoCommandParameter<MunicipioDto>(
            "MunicipioListaView", municipio => { 
                Municipio = municipio;
            }, true); 
        
        /// <summary>
        /// Clearing assigns the null object, which PodeRemoverMunicipio treats as no municipality.
        /// </summary>
        private void RemoverMunicipio() => Municipio = new MunicipioDtoNull();

        private bool PodeRemoverMunicipio()
        {
            return HelperObject.IsNot<MunicipioDtoNull>(Municipio);
        }
                
        /// <summary>
        /// Opens PessoaListaView; assigning the chosen person to Banco also refreshes NomeBanco.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter => new SelecaoCommandParameter<PessoaDto>(
            "PessoaListaView", pessoa =>
            {
                Banco = pessoa;
            }, true); 
        
        /// <summary>
        /// A new command is built on each read; its parameter is the navigation command the search
        /// runs with its own parameter.
        /// </summary>
        public ICommand PesquisarBancoCommand => new DelegateCommand<ICommand>(PesquisarBanco);
        
        /// <summary>
        /// Searches persons of type Banco by the typed name and puts the found person into Banco.
        /// </summary>
        private async void PesquisarBanco(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeBanco, TipoPessoaCadastro.Banco, pessoa =>
            {
                Banco = pessoa;
            }, parametro => navegarCommand.Execute(parametro));
        }
        
        public PessoaDto Banco
        {
            get { return GetProperty(() => Banco); }
            set
            {
                // Setting Banco recomputes NomeBanco; for a null-object bank the name is empty,
                // but RemoverBancoQuandoNomeApagado leaves Banco alone because it already is the
                // null object, which ends the cycle.
                SetProperty(() => Banco, value, () =>
                {
                    NomeBanco = ObterNomeBanco();
                });
            }
        }
        
        public string NomeBanco
        {
            get { return GetProperty(() => NomeBanco); }
            set
            {
                // Erasing the name replaces the bank with the null object, whose empty name is
                // then set back into NomeBanco.
                SetProperty(() => NomeBanco, value, RemoverBancoQuandoNomeApagado);
            }
        }
        
        /// <summary>
        /// Empty for null or the null object, otherwise the person's Nome.
        /// </summary>
        private string ObterNomeBanco()
        {
            return (HelperObject.IsNull(Banco) || HelperObject.Is<PessoaDtoNull>(Banco))
                ? string.Empty
                : Banco.Nome;
        }
        
        private void RemoverBancoQuandoNomeApagado()
        {
            if (HelperString.IsNullOrEmpty(NomeBanco) && 
                HelperObject.IsNotNull(Banco) && 
                HelperObject.IsNot<PessoaDtoNull>(Banco))
            {
                Banco = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Like the other selection parameters, a fresh one is created on each read and writes the
        /// choice into its property.
        /// </summary>
        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter => new SelecaoCommandParameter<CentroCustoDto>(
            "CentroCustoListaView", centroCusto =>
            {
                CentroCusto = centroCusto;
            }, true);

        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter => new SelecaoCommandParameter<PlanoContaDto>(
            "PlanoContaListaView", planoConta =>
            {
                PlanoConta = planoConta;
            }, true);
        
        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            set { SetProperty(() => CentroCusto, value); }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            set { SetProperty(() => PlanoConta, value); }
        }

        public string Cep
        {
            get { return GetProperty(() => Cep); }
            set { SetProperty(() => Cep, value); }
        }

        public MunicipioDto Municipio
        {
            get { return GetProperty(() => Municipio); }
            set
            {
                // A new municipality notifies NomeMunicipio and copies its UF into Uf, whose
                // setter then notifies SiglaUf.
                SetProperty(() => Municipio, value, () =>
                {
                    RaisePropertyChanged(()=>NomeMunicipio);
                    Uf = Municipio.UF;
                });
            }
        }

        public string NomeMunicipio
        {
            get
            {
                // Null and the null object both show as an empty string.
                return HelperObject.IsNull(Municipio) || 
                       HelperObject.Is<MunicipioDtoNull>(Municipio) ? string.Empty : Municipio.Nome;
            }
        } 
        
        public UFDto Uf
        {
            get { return GetProperty(() => Uf); }
            set { SetProperty(() => Uf, value, () => RaisePropertyChanged(() => SiglaUf)); }
        }

        public string SiglaUf
        {
            get { return HelperObject.IsNull(Uf) ? string.Empty : Uf.Sigla; }
        }

        public string DescricaoBanco
        {
            get { return GetProperty(() => DescricaoBanco); }
            set { SetProperty(() => DescricaoBanco, value); }
        }

        public string CnpjBanco
        {
            get { return GetProperty(() => CnpjBanco); }
            set { SetProperty(() => CnpjBanco, value); }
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
        
        void OnConsultouCepEvent(CepInfo cepInfo)
        {
            // The exception thrown here is caught by PesquisarCep, which reports it and clears
            // Cep.
            if (HelperObject.Is<CepInvalido>(cepInfo))
            {
                throw new Exception("CEP inválido ou não encontrado.");
            }
            // Street and district are copied as returned; municipality, state and country are
            // rebuilt as new DTOs, with null names made empty for municipality and country only,
            // and assigning Municipio also updates Uf.
            Logradouro  = cepInfo.Logradouro;
            Bairro      = cepInfo.Bairro;
            Municipio = new MunicipioDto
            {
                Nome        = HelperString.ToStringEmptyWhenNull(cepInfo.Municipio.Nome),
                CodigoIbge  = cepInfo.Municipio.CodigoIbge,
                UF = new UFDto
                { 
                    Nome        = cepInfo.Municipio.Uf.Nome,
                    Sigla       = cepInfo.Municipio.Uf.Sigla,
                    CodigoIbge  = cepInfo.Municipio.Uf.CodigoIbge,
                    Pais = new PaisDto
                    {
                        Nome        = HelperString.ToStringEmptyWhenNull(cepInfo.Municipio.Uf.Pais.Nome) ,
                        CodigoBacen = cepInfo.Municipio.Uf.Pais.CodigoBacen
                    }
                }
            };
        }
        
        /// <summary>
        /// Address text fields get empty strings in place of nulls, and setting Municipio and Banco
        /// fires their cascades, so Uf, SiglaUf, NomeMunicipio and NomeBanco are filled too.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CnpjBanco   = Dto.CnpjBanco;
            Logradouro  = HelperString.ToStringEmptyWhenNull(Dto.EnderecoBanco.Logradouro);
            Numero      = HelperString.ToStringEmptyWhenNull(Dto.EnderecoBanco.Numero);
            Complemento = HelperString.ToStringEmptyWhenNull(Dto.EnderecoBanco.Complemento);
            Bairro      = HelperString.ToStringEmptyWhenNull(Dto.EnderecoBanco.Bairro);
            Cep         = HelperString.ToStringEmptyWhenNull(Dto.EnderecoBanco.Cep);
            Municipio   = Dto.EnderecoBanco.Municipio;
            Banco = Dto.BancoPessoa;
            PlanoConta = Dto.PlanoConta;
            CentroCusto = Dto.CentroCusto;
        }

        /// <summary>
        /// Anything but a ContaDto is ignored; the address is rebuilt only for a real municipality,
        /// otherwise the agency keeps its previous EnderecoBanco, while CNPJ, bank, plan and cost
        /// centre are overwritten every time.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ContaDto contaDto))
            {
                return;
            }
            contaDto.Agencia.CnpjBanco = CnpjBanco;
            if (HelperObject.IsNot<MunicipioDtoNull>(Municipio))
            {
                contaDto.Agencia.EnderecoBanco = new EnderecoDto
                {
                    Logradouro  = HelperString.ToStringEmptyWhenNull(Logradouro),
                    Numero      = HelperString.ToStringEmptyWhenNull(Numero),
                    Complemento = HelperString.ToStringEmptyWhenNull(Complemento),
                    Bairro      = HelperString.ToStringEmptyWhenNull(Bairro),
                    Cep         = HelperString.ToStringEmptyWhenNull(Cep),
                    Municipio   = Municipio
                };
            }
            contaDto.Agencia.BancoPessoa = Banco;
            contaDto.Agencia.PlanoConta = PlanoConta;
            contaDto.Agencia.CentroCusto = CentroCusto;
            base.AtualizarDto(ref contaDto); 
        }

        /// <summary>
        /// Receives the typed CEP as its parameter and is enabled by PodePesquisarCep.
        /// </summary>
        public ICommand<string> PesquisarCepCommand { get; set; }
        public ICommand RemoverBancoCommand { get; set; }
        public ICommand RemoverMunicipioCommand { get; set; }
    }
}
