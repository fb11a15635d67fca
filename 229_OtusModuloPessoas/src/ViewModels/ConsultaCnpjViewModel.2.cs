/*
 * Looks up a company by its CNPJ through a consultation service and copies the returned data onto
 * a PessoaDto. The user types Cnpj, and ConsultarCnpjCommand runs ConsultarCnpj only while
 * PodeConsultarCnpj accepts the value; the result is kept in Consulta. When the DTO is later
 * refreshed, AtualizarDto maps Consulta onto the person. If the document already belongs to the
 * person, it instead offers to update the stored record through AtualizarCadastro. The flag
 * _solicitouSolucaoCnpjDuplicado is shared between those calls to control when that question is
 * asked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCnpj;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCnpj.Captcha;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Views.ConsultaCnpj;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class ConsultaCnpjViewModel : ViewModelDtoBase<PessoaDto>,
        IViewModelPrincipal,
        IViewModelTitulo
    {
        /// <summary>
        /// Set to true just before the duplicate-document question is shown and reset to false when
        /// the user answers No. After Yes it stays true, so the next AtualizarDto with the same
        /// document skips the question and maps the data.
        /// </summary>
        private bool _solicitouSolucaoCnpjDuplicado;
        private readonly IConsultaCnpjService _consultaCnpjService;

        /// <summary>
        /// This constructor leaves _consultaCnpjService and ConsultarCnpjCommand null, so no lookup
        /// can run on an instance built this way.
        /// </summary>
        public ConsultaCnpjViewModel()
        {
        }

        public ConsultaCnpjViewModel(PessoaDto dto)
        : base(dto)
        {
            _consultaCnpjService = ConsultaCnpjServiceFactory.Create(DadosSistema.ObterProxy());
            // WPF asks PodeConsultarCnpj whether the command can run, so the lookup button stays
            // disabled until the CNPJ passes both tests there.
            ConsultarCnpjCommand = new DelegateCommand(ConsultarCnpj, PodeConsultarCnpj);
            _solicitouSolucaoCnpjDuplicado = false;
        }

        private bool PodeConsultarCnpj()
        {
            // The emptiness test runs first, so the validator only ever sees a non-empty value,
            // after RemoveCaracteresAlfanumerico has been applied to it.
            return !HelperString.IsNullOrEmpty(Cnpj) && ValidadorCPFCNPJ.ValidarCpfCnpj(Cnpj?.RemoveCaracteresAlfanumerico());
        }

        private void ConsultarCnpj()
        {
            try
            {
                // Clearing Consulta first means a lookup that throws leaves it null instead of
                // still holding the previous company's data, so the Required rule on Consulta
                // fails again.
                Consulta = null;
                Consulta = _consultaCnpjService.Consultar(Cnpj);
            }
            catch (Exception e)
            {
                // The user sees the exception, and the message of the exception returned by
                // GetLastException is written to the log; nothing is rethrown, so the command ends
                // quietly.
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(e);
                new GerarLog().GravarLog(MelriRa.Infrastructure.Crosscutting.Helper.HelperException.GetLastException(e).Message);
            }
        }

        public ICommand RecarregarCaptchaCommand { get; set; }
        public ICommand ConsultarCnpjCommand { get; set; }

        /// <summary>
        /// Validation fails with this message while no successful lookup has filled Consulta.
        /// </summary>
        [Required(ErrorMessage = @"Pesquise a empresa!")]
        public ConsultaCnpjInfo Consulta
        {
            get { return GetProperty<ConsultaCnpjInfo>(() => Consulta); }
            set { SetProperty(() => Consulta, value); }
        }

        public CaptchaInfo Captcha
        {
            get { return GetProperty<CaptchaInfo>(() => Captcha); }
            set { SetProperty(() => Captcha, value); }
        }

        public string ToTituloLista()
        {
            return "Pessoas";
        }

        public string ToTituloFicha()
        {
            return "Pessoa";
        }

        public IFormulario CriarFormulario()
        {
            return new ConsultaCnpjFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            
        }

        public string Cnpj
        {
            get { return GetProperty<string>(() => Cnpj); }
            set { SetProperty(() => Cnpj, value); }
        }

        /// <summary>
        /// Maps the looked-up company onto the person before the base class finishes the update. If
        /// dto is not a PessoaDto or no lookup has succeeded, it returns early without touching dto
        /// and without calling the base method.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            if (pessoa == null || Consulta == null)
            {
                return;
            }

            // The CNPJ is reduced to its bare characters before comparison, because it is matched
            // with Equals against each entry in pessoa.Documentos.
            var documento = ValidadorCPFCNPJ.ObterSemCaracteres(Consulta.Cnpj);

            if (!_solicitouSolucaoCnpjDuplicado &&
                pessoa.Documentos.Any(x => x.Equals(documento)))
            {
                _solicitouSolucaoCnpjDuplicado = true;
                // Both answers end by throwing, so a duplicate document never reaches the mapping
                // below or base.AtualizarDto. Yes first rewrites the stored record and confirms
                // it; No only clears the flag so the question is asked again next time.
                var result = DialogoFactory.MostrarDialogoSimNao(@"Documento já cadastrado, deseja atualizar o cadastro?");
                if (result == MessageBoxResult.Yes)
                {
                    AtualizarCadastro(documento);
                    DialogoFactory.MostrarDialogoConfirma(@"Cadastro atualizado!");
                    throw new Exception();
                }

                _solicitouSolucaoCnpjDuplicado = false;
                throw new Exception();
            }

            // The lookup can return a MunicipioDtoNull; in that case the address below gets a new
            // MunicipioDtoNull instead of a cast to MunicipioDto.
            var municipio = MunicipioValueObjectService.ObterMunicipioPorNomeESiglaUFDto(Consulta.Municipio, Consulta.Uf);

            pessoa.Nome = Consulta.RazaoSocial;

            // The first e-mail becomes the principal one, and the rest are appended to the
            // existing EmailsNfe, keeping one entry per address. For example, EmailsNfe [a] with
            // Emails [x, a, b] gives principal x and EmailsNfe [a, b]. The first e-mail is not
            // added to that list.
            if (Consulta.Emails.Any())
            {
                pessoa.EmailPrincipal = new EnderecoEletronicoDto
                {
                    Endereco = Consulta.Emails.First()
                };

                var listaEmail = pessoa.EmailsNfe.ToList();
                listaEmail.AddRange(Consulta.Emails.Skip(1).Select(email => new EnderecoEletronicoDto
                {
                    Endereco = email
                }));
                
                pessoa.EmailsNfe = listaEmail.DistinctBy(x => x.Endereco).ToListEmptyWhenNull();
            }

            // The principal address is replaced as a whole, so fields the lookup left empty
            // overwrite earlier values; null texts other than Numero and Cep become empty strings.
            pessoa.EnderecoPrincipal = new EnderecoDto
            {
                Logradouro = Consulta.Logradouro.ToStringEmptyWhenNull(),
                Numero = Consulta.Numero,
                Complemento = Consulta.Complemento.ToStringEmptyWhenNull(),
                Bairro = Consulta.Bairro.ToStringEmptyWhenNull(),
                Municipio = municipio.Is<MunicipioDtoNull>() ? new MunicipioDtoNull() : (MunicipioDto) municipio,
                Cep = Consulta.Cep,
            };

            // Same scheme as the e-mails: the first phone becomes TelefonePrincipal, and the
            // others join Celulares, kept once per number.
            if (Consulta.Telefones.Any())
            {
                pessoa.TelefonePrincipal = new TelefoneDto
                {
                    Numero = Consulta.Telefones.First()
                };
                var listaCelular = pessoa.Celulares.ToList();
                listaCelular.AddRange(Consulta.Telefones.Skip(1).Select(telefone => new TelefoneDto
                {
                    Numero = telefone
                }));

                pessoa.Celulares = listaCelular.DistinctBy(x => x.Numero).ToListEmptyWhenNull();
            }

            // Juridica is always replaced here, unlike AtualizarCadastro, which only edits an
            // existing one.
            CriarJuridicaComCnpj(pessoa);


            // The state registration is only set when the lookup returned at least one. Its number
            // comes from the registration whose UF matches the company's UF, or from the first one
            // if none matches.
            if (Consulta.Ies.IsNotNull() && Consulta.Ies.Any())
            {
                pessoa.Ie = new IEDto
                {
                    Numero = Consulta.Ies.FirstOrDefault(x => x.UF.Equals(Consulta.Uf))?.Numero ?? Consulta.Ies.FirstOrDefault().Numero,
                    Uf = UFProjection.ProjectedAsDto(UFValueObjectService.ObterPorSigla(Consulta.Ies.FirstOrDefault().UF))
                };

                // The classification is only assigned inside this branch. Code 5 is used when the
                // company is flagged IsSimples and code 1 otherwise, with the description read
                // from Classificacoes for that code.
                if (Consulta.IsSimples)
                {
                    pessoa.Classificacao = new ClassificacaoDto
                    {
                        Codigo = 5,
                        Descricao = Classificacoes.ObterClassificacaoPorCodigo(5).Descricao
                    };
                }
                else
                {
                    pessoa.Classificacao = new ClassificacaoDto
                    {
                        Codigo = 1,
                        Descricao = Classificacoes.ObterClassificacaoPorCodigo(1).Descricao
                    };
                }
            }

            // The base update runs only after the mapping above, so it sees the populated person.
            base.AtualizarDto(ref dto);
        }


        /// <summary>
        /// Loads the stored person with this document through the service channel and applies the
        /// same lookup data to it. Unlike AtualizarDto, e-mails and phones are appended without
        /// removing repeats, and an existing Juridica is edited rather than replaced. More null
        /// texts are turned into empty strings.
        /// </summary>
        public void AtualizarCadastro(string documento)
        {
            var pessoaCadastrada = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorDocumento(documento));

            var municipio = MunicipioValueObjectService.ObterMunicipioPorNomeESiglaUFDto(Consulta.Municipio, Consulta.Uf);

            pessoaCadastrada.Nome = Consulta.RazaoSocial;

            // Only the trade name is changed when the stored Juridica is exactly a JuridicaDto;
            // its CNPJ and other fields are kept.
            if (HelperObject.IsExactlyObject<JuridicaDto>(pessoaCadastrada.Juridica))
            {
                pessoaCadastrada.Juridica.NomeFantasia =
                    Consulta.NomeFantasia.IsNullOrEmpty() || Consulta.NomeFantasia.Contains("***")
                        ? Consulta.RazaoSocial
                        : Consulta.NomeFantasia;
            }

            if (Consulta.Emails.Any())
            {
                pessoaCadastrada.EmailPrincipal = new EnderecoEletronicoDto
                {
                    Endereco = Consulta.Emails.First()
                };

                var listaEmail = pessoaCadastrada.EmailsNfe.ToList();
                listaEmail.AddRange(Consulta.Emails.Skip(1).Select(email => new EnderecoEletronicoDto
                {
                    Endereco = email
                }));
                pessoaCadastrada.EmailsNfe = listaEmail;
            }

            pessoaCadastrada.EnderecoPrincipal = new EnderecoDto
            {
                Logradouro = Consulta.Logradouro.ToStringEmptyWhenNull(),
                Numero = Consulta.Numero.ToStringEmptyWhenNull(),
                Complemento = Consulta.Complemento.ToStringEmptyWhenNull(),
                Bairro = Consulta.Bairro.ToStringEmptyWhenNull(),
                Municipio =
                    HelperObject.Is<MunicipioDtoNull>(municipio)
                        ? new MunicipioDtoNull()
                        : (MunicipioDto) municipio,
                Cep = Consulta.Cep.ToStringEmptyWhenNull(),
            };

            if (Consulta.Telefones.Any())
            {
                pessoaCadastrada.TelefonePrincipal = new TelefoneDto
                {
                    Numero = Consulta.Telefones.First()
                };
                var listaCelular = pessoaCadastrada.Celulares.ToList();
                listaCelular.AddRange(Consulta.Telefones.Skip(1).Select(telefone => new TelefoneDto
                {
                    Numero = telefone
                }));
                pessoaCadastrada.Celulares = listaCelular;
            }

            if (Consulta.Ies.IsNotNull() && Consulta.Ies.Any())
            {
                pessoaCadastrada.Ie = new IEDto
                {
                    Numero =
                        Consulta.Ies.FirstOrDefault(x => x.UF.Equals(Consulta.Uf))?.Numero.ToStringEmptyWhenNull() ??
                        Consulta.Ies.FirstOrDefault().Numero.ToStringEmptyWhenNull(),
                    Uf =
                        UFProjection.ProjectedAsDto(
                            UFValueObjectService.ObterPorSigla(Consulta.Ies.FirstOrDefault().UF))
                };

                if (Consulta.IsSimples)
                {
                    pessoaCadastrada.Classificacao = new ClassificacaoDto
                    {
                        Codigo = 5,
                        Descricao = Classificacoes.ObterClassificacaoPorCodigo(5).Descricao.ToStringEmptyWhenNull()
                    };
                }
                else
                {
                    pessoaCadastrada.Classificacao = new ClassificacaoDto
                    {
                        Codigo = 1,
                        Descricao = Classificacoes.ObterClassificacaoPorCodigo(1).Descricao.ToStringEmptyWhenNull()
                    };
                }
            }

            // The changed record is handed to AtualizarAsync through the same service channel used
            // for the load.
            DadosSistema.GetService().Canal<IPessoaModuleService, Task<PessoaDto>>(x => x.AtualizarAsync(pessoaCadastrada));
        }

        /// <summary>
        /// Builds a new legal-entity part for the person from the lookup. The trade name falls back
        /// to the company name when it is empty or contains "***", so a NomeFantasia of "********"
        /// yields RazaoSocial.
        /// </summary>
        private void CriarJuridicaComCnpj(PessoaDto pessoaDto)
        {
            pessoaDto.Juridica = new JuridicaDto
            {
                NomeFantasia =
                    Consulta.NomeFantasia.IsNullOrEmpty() || Consulta.NomeFantasia.Contains("***")
                        ? Consulta.RazaoSocial
                        : Consulta.NomeFantasia,
                Cnpj = Consulta.Cnpj
            };
        }
    }
}
