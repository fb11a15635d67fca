/*
 * Collects a point-of-sale consumer's CPF or CNPJ, name, contacts and addresses, and hands them to
 * PainelDocumentoFiscal as the sale's consumer. It can also register or update that person through
 * the remote IPessoaModuleService. The constructor builds the input fields into Campos, and a
 * change in the document-type selector reruns ProcessarCampos to reset the name and show or hide
 * the state registration field. In CNPJ mode ConsultarCnpj fills the fields from a CNPJ lookup and
 * keeps the result in Consulta, which F2Method and AtualizarCadastro read later. F2Method always
 * indicates a local consumer first, then may save the person remotely, and its finally block
 * returns through the search panels and clears everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Veiculos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCnpj;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelIndicaConsumidor : PainelInteracao<PainelIndicaConsumidor>, IAtalhos, IPainelBusca, IItemMenuRibbon, ITitulo
    {
        private readonly IEmissorService _emissorService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// Document fields. Each one sits alone in the list of its own combo item, so the
        /// selector's current option exposes it through Valor.ItemSelecionado.
        /// </summary>
        private readonly ItemInteracaoCpfFocusable _cpf;
        private readonly ItemInteracaoConsultaCnpjFocusable _cnpj;
        /// <summary>
        /// Required name. ProcessarCampos either clears it or gives it a default, and CanF2Method
        /// checks it in CNPJ mode.
        /// </summary>
        private readonly ItemInteracaoTextoRequired _nome;
        private readonly ItemInteracaoTexto _endereco;
        private readonly ItemInteracaoTexto _whatsApp;
        /// <summary>
        /// State registration field. It is built but not added to Campos here; ProcessarCampos
        /// inserts or removes it as the document type changes.
        /// </summary>
        private readonly ItemInteracaoTexto _ie;
        private readonly ItemInteracaoEmail _email;
        /// <summary>
        /// Options of the "Tipo do documento" selector. Its selected item decides between CPF and
        /// CNPJ mode in ProcessarCampos, CanF2Method and F2Method.
        /// </summary>
        private readonly Lista<IItemInteracao> _itemFiltro;
        /// <summary>
        /// Structured addresses shown by the two ItemInteracaoEndereco fields. F2Method reads
        /// Preenchido and EnderecoToText from them, and ConsultarCnpj writes lookup data into the
        /// principal one.
        /// </summary>
        private readonly Endereco _enderecoPrincipal = new Endereco();
        private readonly Endereco _enderecoEntrega = new Endereco();
        /// <summary>
        /// Set by the NFC-e service's offline event. When true, F2Method stops after indicating the
        /// local consumer and skips every remote registration call.
        /// </summary>
        public bool PdvEstadoOffline;
        private readonly IConsultaCnpjService _consultaCnpjService;

        /// <summary>
        /// Creates only the two address objects; services, fields and commands stay unset. Limpar
        /// uses null-conditional calls on these fields.
        /// </summary>
        public PainelIndicaConsumidor()
        {
        }

        /// <summary>
        /// Builds the fields in display order. Any change in the document-type selection triggers
        /// ProcessarCampos.
        /// </summary>
        public PainelIndicaConsumidor(IEmissorService emissorService, IPessoaRepositoryRead pessoaRepositoryRead, ISessaoService sessaoService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _enderecoPrincipal = new Endereco();
            _enderecoEntrega = new Endereco();
            // The lookup service is created with the system proxy and used only by ConsultarCnpj.
            _consultaCnpjService = ConsultaCnpjServiceFactory.Create(Otus.Infraestrutura.Models.DadosSistema.ObterProxy());
            
            // The offline subscription is made only when the emitter converts to NfceService;
            // otherwise PdvEstadoOffline stays false.
            NfceService nfceService = HelperObject.To<NfceService>(emissorService);
            if (nfceService != null)
            {
                
                nfceService.WhenPdvOfflineEventEvent.Subscribe(x => PdvEstadoOffline = x);
            }
            
            _emissorService = emissorService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _sessaoService = sessaoService;
            _cpf = ItemInteracaoBase<ItemInteracaoCpfFocusable, Cpf>.Criar()
                                                                    .ComDescricao("Cpf")
                                                                    .Build();
            var itemCpf = new Lista<IItemInteracao>();
            itemCpf.Adicionar(_cpf);
            var itemInteracaoCpf = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                                                                                                  .ComDescricao("Cpf")
                                                                                                  .ComValor(itemCpf)
                                                                                                  .Build();
            
            // ComAcao links the CNPJ field's action to ConsultarCnpj, which receives the number as
            // a string.
            _cnpj = ItemInteracaoBase<ItemInteracaoConsultaCnpjFocusable, Cnpj>.Criar()
                                                                               .ComDescricao("Cnpj")
                                                                               .ComAcao(ConsultarCnpj)
                                                                               .Build();
            var itemCnpj = new Lista<IItemInteracao>();
            itemCnpj.Adicionar(_cnpj);
            var itemInteracaoCnpj = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                                                                                                    .ComDescricao("Cnpj")
                                                                                                    .ComValor(itemCnpj)
                                                                                                    .Build();
            _itemFiltro = new Lista<IItemInteracao>();
            // CPF is added before CNPJ, and Limpar calls PosicionarNoPrimeiro on this list.
            _itemFiltro.Adicionar(itemInteracaoCpf, itemInteracaoCnpj);
            _itemFiltro.WhenAlterouItemSelecionado.Subscribe(x => ProcessarCampos());
            // If Campos holds only the items added here, this selector is at index 0 and the name
            // at 1. Without an ECF emitter the order goes on WhatsApp 2, e-mail 3, principal
            // address 4. With one it goes free-text address 2, WhatsApp 3, e-mail 4.
            // ProcessarCampos inserts the IE field at index 4, so it lands before the principal
            // address or before the e-mail respectively.
            Campos.Add(ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                                                                                      .ComDescricao("Tipo do documento")
                                                                                      .ComValor(_itemFiltro)
                                                                                      .Build());
            _nome = ItemInteracaoBase<ItemInteracaoTextoRequired, string>.Criar()
                                                                         .ComDescricao("Nome")
                                                                         .Build();
            Campos.Add(_nome);
            _endereco = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                                                                     .ComDescricao("Endereço")
                                                                     .Build();
            // The free-text address is shown only for ECF emitters. F2Method uses the same test to
            // choose this text over the structured addresses.
            if (HelperObject.Is<IEcfService>(emissorService))
            {
                Campos.Add(_endereco);
            }
            _whatsApp = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                                                                     .ComDescricao("WhatsApp")
                                                                     .Build();
            Campos.Add(_whatsApp);
            _ie = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                                                               .ComDescricao("Inscrição estadual")
                                                               .Build();
            _email = ItemInteracaoBase<ItemInteracaoEmail, string>.Criar()
                                                                  .ComDescricao("E-mail")
                                                                  .Build();
            Campos.Add(_email);
            Campos.Add(ItemInteracaoBase<ItemInteracaoEndereco, Endereco>.Criar()
                                                                         .ComDescricao("Endereço principal")
                                                                         .ComValor(_enderecoPrincipal)
                                                                         .ComExpandido(true)
                                                                         .Build());
            Campos.Add(ItemInteracaoBase<ItemInteracaoEndereco, Endereco>.Criar()
                                                                         .ComDescricao("Endereço entrega")
                                                                         .ComValor(_enderecoEntrega)
                                                                         .ComExpandido(false)
                                                                         .Build());

            // Ctrl+F3 opens the consumer search; PodeAbrirBuscaConsumidor always allows it.
            CtrlF3Command = new DelegateCommand(AbrirBuscaConsumidor, PodeAbrirBuscaConsumidor);
        }

        /// <summary>
        /// Fills the panel from a CNPJ lookup. Consulta is reset to null before the call, so if
        /// Consultar throws, Consulta stays null and F2Method will not see lookup data.
        /// </summary>
        private void ConsultarCnpj(string cnpj)
        {
            try
            {
                Consulta = null;
                Consulta = _consultaCnpjService.Consultar(cnpj);

                _nome.Valor = Consulta.RazaoSocial;
                // Prefers the IE registered in the company's own UF, then the first IE, then
                // empty. Example: Ies for SP and RJ with Uf "RJ" yields the RJ number; with Uf
                // "MG" it yields the SP number.
                _ie.Valor = Consulta.Ies?
                    .FirstOrDefault(x => x.UF.Equals(Consulta.Uf))?.Numero ??
                                    Consulta.Ies?
                                             .FirstOrDefault()
                                             ?.Numero ??
                                    string.Empty; //Sem cadastro no estado
                _endereco.Valor = Consulta.EnderecoCompleto;
                // Only the first e-mail and phone go to the fields; FirstOrDefault gives null on
                // empty lists.
                _email.Valor = Consulta.Emails.FirstOrDefault();
                _whatsApp.Valor = Consulta.Telefones.FirstOrDefault();
                _enderecoPrincipal.Cep = Consulta.Cep;
                _enderecoPrincipal.Logradouro = Consulta.Logradouro;
                _enderecoPrincipal.Numero = Consulta.Numero;
                _enderecoPrincipal.Bairro = Consulta.Bairro;
                _enderecoPrincipal.Complemento = Consulta.Complemento;
                // Selects the UF by its abbreviation and the municipality by its name, as returned
                // by the lookup.
                _enderecoPrincipal.UFs.Posicionar(x => x.Sigla == Consulta.Uf);
                _enderecoPrincipal.Municipios.Posicionar(x => x.Nome == Consulta.Municipio);
            }
            catch (Exception ex)
            {
                // The error is shown, but fields already assigned before the failure keep their
                // new values.
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Change-notifying lookup result. When it is null, F2Method fetches an existing
        /// registration instead of updating it, and it decides where the new person's IE comes
        /// from.
        /// </summary>
        public ConsultaCnpjInfo Consulta
        {
            get { return GetProperty(() => Consulta); }
            set { SetProperty(() => Consulta, value); }
        }

        /// <summary>
        /// Keeps the name and IE fields in line with the selected document type. It runs on Load
        /// and on every selector change.
        /// </summary>
        private void ProcessarCampos()
        {
            // The name is cleared only when the selected option's document item is an
            // ItemInteracaoCnpjFocusable.
            if (Campos.IndexOf(_nome) >= 0 && _itemFiltro.PossuiItemSelecionado && HelperObject.To<ItemInteracaoComboBox>(_itemFiltro.ItemSelecionado)?.Valor?.ItemSelecionado is ItemInteracaoCnpjFocusable)
            {
                _nome.Limpar();
            }
            else if (Campos.IndexOf(_nome) >= 0 && HelperString.IsNullOrEmpty(_nome.Valor))
            {
                // In any other case an empty name gets the generic default, so a sale can proceed
                // without typing one.
                _nome.Valor = "Cliente consumidor";
            }
            // The IE field appears only when the selected document item is the CNPJ lookup field;
            // otherwise its value is cleared and it is removed if present.
            if (_itemFiltro.PossuiItemSelecionado && HelperObject.To<ItemInteracaoComboBox>(_itemFiltro.ItemSelecionado)?.Valor?.ItemSelecionado is ItemInteracaoConsultaCnpjFocusable)
            {
                Campos.Insert(4, _ie); // IE
            }
            else
            {
                _ie?.Limpar();
                Campos.RemoveIfExists(_ie);
            }
        }

        /// <summary>
        /// Switches the selector to the consumer search panel.
        /// </summary>
        private void AbrirBuscaConsumidor()
        {
            Seletor.Selecionar<PainelBuscaConsumidor>();
        }

        private bool PodeAbrirBuscaConsumidor()
        {
            return true;
        }

        /// <summary>
        /// Reapplies ProcessarCampos each time the panel is shown, so the default name and IE
        /// visibility match the current selection.
        /// </summary>
        public override void Load()
        {
            ProcessarCampos();
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
            return;
        }

        /// <summary>
        /// In CPF mode the base rule decides. In CNPJ mode both a CNPJ number and a name are
        /// required. Example: CNPJ filled but name empty returns false.
        /// </summary>
        protected override bool CanF2Method()
        {
            if (((ItemInteracaoComboBox)_itemFiltro.ItemSelecionado).Valor.ItemSelecionado is ItemInteracaoCpfFocusable)
            {
                return base.CanF2Method();
            }

            return !_cnpj.Valor.Numero.IsNullOrEmpty() && !_nome.Valor.IsNullOrEmpty();
        }

        /// <summary>
        /// Confirms the consumer. The document comes from the CPF field in CPF mode and from the
        /// CNPJ field otherwise.
        /// </summary>
        protected override void F2Method()
        {
            string documento = _cnpj.Valor.Numero;
            if (((ItemInteracaoComboBox)_itemFiltro.ItemSelecionado).Valor.ItemSelecionado is ItemInteracaoCpfFocusable)
            {
                documento = _cpf.Valor.Numero;
            }

            // The address is the free text for ECF emitters. Otherwise it is the delivery address
            // when filled, else the principal one. The municipality is always the IBGE code of the
            // session's selected profile company.
            Consumidor pessoa = Consumidor.Criar()
                                      .ComNome(_nome.Valor)
                                      .ComEndereco(HelperObject.Is<IEcfService>(_emissorService) ? _endereco.Valor : _enderecoEntrega.Preenchido ? _enderecoEntrega.EnderecoToText : _enderecoPrincipal.EnderecoToText)
                                      .ComMunicipio(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Municipio.CodigoIbge)
                                      .ComDocumento(documento)
                                      .Build();

            var consumidorLocal = ConsumidorLocal.Criar()
                                                 .ComPessoa(pessoa);
            // The local consumer is indicated before any remote step, so the sale keeps it even
            // when the steps below return early or fail.
            Seletor.Get<PainelDocumentoFiscal>()
                   .IndicarConsumidor(consumidorLocal);
            try
            {
                // Offline, unnamed or unauthorised cases stop here; the finally block still
                // navigates back and clears.
                if (PdvEstadoOffline)
                {
                    return;
                }
                if (string.IsNullOrEmpty(_nome.Valor))
                {
                    return;
                }

                if (DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Pessoa, Adicionar>() == false)
                {
                    return;
                }

                // When the document is already registered, there are two paths. Without lookup
                // data, the stored person is fetched. With lookup data, the user is told and the
                // record is overwritten by AtualizarCadastro. The returned person then replaces
                // the local consumer.
                if (DadosSistema.GetService().Canal<IPessoaModuleService, bool>(service => service.VerificarDuplicidadeDocumento(documento)))
                {
                    PessoaDto pessoaCadastrada;
                    if (HelperObject.IsNull(Consulta))
                    {
                        pessoaCadastrada = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorDocumento(documento));
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma("Documento já cadastrado, o cadastro será atualizado");
                        pessoaCadastrada = AtualizarCadastro(documento);
                    }

                    Seletor.Get<PainelDocumentoFiscal>().IndicarConsumidor(ConsumidorLocal.Criar()
                                                                                          .ComPessoa(pessoaCadastrada));
                    Seletor.VoltarEnquanto<IPainelBusca>();
                    Limpar();
                    return;
                }

                // Only a document that is 11 characters long after RemoveCaracteresAlfanumerico
                // asks for confirmation before registering. Any other length goes on without
                // asking.
                if (MelriRa.Infrastructure.Crosscutting.Helper.HelperString.RemoveCaracteresAlfanumerico(documento).Length == 11)
                {
                    if (DialogoFactory.MostrarDialogoSimNao(string.IsNullOrEmpty(documento) ? "Deseja cadastrar a pessoa indicada (sem tipo de cadastro definido)?" : "Deseja cadastrar a pessoa indicada como cliente?") != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // Exceptions raised while building or saving the new person end in the empty catch
                // below, without a message. The finally still runs.
                try
                {
                    // Starting values: classification code 6 and operation indicator -1 "Não
                    // definido"; the document branches below may replace the classification.
                    var pessoaDto = new PessoaDto
                                    {
                                        Nome = _nome.Valor,
                                        Classificacao = new ClassificacaoDto
                                                        {
                                                            Codigo = 6,
                                                        },
                                        IndicadorOperacao = new CodigoDescricaoDto {Codigo = -1, Descricao = "Não definido"}
                                    };
                    // Document data is set only when a document exists. An empty CNPJ field means
                    // a CPF registration with a FisicaDto; otherwise a JuridicaDto whose fantasy
                    // name is the typed name.
                    if (!string.IsNullOrEmpty(documento))
                    {
                        if (string.IsNullOrEmpty(_cnpj.Valor.Numero))
                        {
                            pessoaDto.Cpf = documento;
                            //Pessoa física
                            pessoaDto.Fisica = new FisicaDto();
                        }
                        else
                        {
                            pessoaDto.Juridica = new JuridicaDto
                                                 {
                                                     NomeFantasia = _nome.Valor,
                                                     Cnpj = documento,
                                                 };
                            //Pessoa Jurídica Com IE
                            if (Consulta.IsNull() == true || Consulta.Ies.IsNull() == true || Consulta.Ies.Any() == false)
                            {
                                //Pegar IE do campo
                                if (!_ie.Valor.IsNullOrEmpty())
                                {
                                    // Without lookup IEs, a typed IE is used with the UF of the
                                    // principal address's selected municipality, and the
                                    // classification becomes code 1.
                                    pessoaDto.Ie = 
                                        new IEDto
                                        {
                                            Numero = _ie.Valor,
                                            Uf = _enderecoPrincipal.Municipios.ItemSelecionado.UF,
                                        };
                                    pessoaDto.Classificacao = new ClassificacaoDto
                                                              {
                                                                  Codigo = 1,
                                                                  Descricao = Classificacoes.ObterClassificacaoPorCodigo(1).Descricao
                                                              };
                                }
                            }

                            // With lookup IEs, the number follows ConsultarCnpj's preference for
                            // the company's UF. The UF always comes from the first IE. The
                            // classification is code 5 when IsSimples and code 1 otherwise.
                            if (Consulta.IsNotNull() == true && Consulta.Ies.IsNotNull() == true && Consulta.Ies.Any() == true)
                            {
                                pessoaDto.Ie =
                                    new IEDto
                                    {
                                        Numero = Consulta.Ies?
                                                         .FirstOrDefault(x => x.UF.Equals(Consulta.Uf))?.Numero ??
                                                 Consulta.Ies.FirstOrDefault()
                                                         .Numero,
                                        Uf = Consulta.Ies?.FirstOrDefault()
                                                     .UF.ObterPorSigla()
                                                     .ProjectedAsDto(),
                                    };
                                if (Consulta.IsSimples)
                                {
                                    pessoaDto.Classificacao = new ClassificacaoDto
                                                              {
                                                                  Codigo = 5,
                                                                  Descricao = Classificacoes.ObterClassificacaoPorCodigo(5)
                                                                                            .Descricao
                                                              };
                                }
                                else
                                {
                                    pessoaDto.Classificacao = new ClassificacaoDto
                                                              {
                                                                  Codigo = 1,
                                                                  Descricao = Classificacoes.ObterClassificacaoPorCodigo(1)
                                                                                            .Descricao
                                                              };
                                }
                            }
                        }

                        // Every person with a document is also marked as a client.
                        pessoaDto.Cliente = new ClienteDto();
                    }

                    // Gender, race and disability data all receive code 0. These lines read
                    // pessoaDto.Fisica, which is assigned only in the CPF branch above.
                    pessoaDto.Fisica.Genero = new GeneroDto {Codigo = 0};
                    pessoaDto.Fisica.Raca = new RacaDto {Codigo = 0};
                    pessoaDto.Fisica.Deficiencia = new DeficienciaDto {Codigo = 0};
                    pessoaDto.Fisica.OpcaoDeficiencia = new OpcoesDeficienciaDto {Codigo = 0};

                    // When the principal address is not filled, the logged company's address is
                    // used instead.
                    if (_enderecoPrincipal.Preenchido)
                    {
                        pessoaDto.EnderecoPrincipal = new EnderecoDto
                                                      {
                                                          Logradouro = _enderecoPrincipal.Logradouro.ToStringEmptyWhenNull(),
                                                          Bairro = _enderecoPrincipal.Bairro.ToStringEmptyWhenNull(),
                                                          Cep = _enderecoPrincipal.Cep.ToStringEmptyWhenNull(),
                                                          Complemento = _enderecoPrincipal.Complemento.ToStringEmptyWhenNull(),
                                                          Numero = _enderecoPrincipal.Numero.ToStringEmptyWhenNull(),
                                                          Municipio = _enderecoPrincipal.Municipios.ItemSelecionado,
                                                      };
                    }
                    else
                    {
                        pessoaDto.EnderecoPrincipal = new EnderecoDto
                                                      {
                                                          Logradouro = DadosSistema.EmpresaLogada.Logradouro.ToStringEmptyWhenNull(),
                                                          Bairro = DadosSistema.EmpresaLogada.Bairro.ToStringEmptyWhenNull(),
                                                          Cep = DadosSistema.EmpresaLogada.Cep.ToStringEmptyWhenNull(),
                                                          Complemento = DadosSistema.EmpresaLogada.Complemento.ToStringEmptyWhenNull(),
                                                          Numero = DadosSistema.EmpresaLogada.Numero.ToStringEmptyWhenNull(),
                                                          Municipio = DadosSistema.EmpresaLogada.Municipio.ProjectedAsDto(),
                                                      };
                    }

                    // The delivery address is sent only when filled.
                    if (_enderecoEntrega.Preenchido)
                    {
                        pessoaDto.EnderecoEntrega = new EnderecoDto
                                                    {
                                                        Logradouro = _enderecoEntrega.Logradouro.ToStringEmptyWhenNull(),
                                                        Bairro = _enderecoEntrega.Bairro.ToStringEmptyWhenNull(),
                                                        Cep = _enderecoEntrega.Cep.ToStringEmptyWhenNull(),
                                                        Complemento = _enderecoEntrega.Complemento.ToStringEmptyWhenNull(),
                                                        Numero = _enderecoEntrega.Numero.ToStringEmptyWhenNull(),
                                                        Municipio = _enderecoEntrega.Municipios.ItemSelecionado,
                                                    };
                    }

                    if (!string.IsNullOrEmpty(_whatsApp?.Valor))
                    {
                        pessoaDto.TelefoneWhatsApp = new TelefoneDto {Numero = _whatsApp.Valor};
                    }

                    if (!string.IsNullOrEmpty(_email?.Valor))
                    {
                        pessoaDto.EmailPrincipal = new EnderecoEletronicoDto {Endereco = _email.Valor};
                    }
                    if (!string.IsNullOrEmpty(pessoaDto.Id))
                    {
                        return;
                    }

                    // Blocks on the asynchronous add via Result, so a failure surfaces here and
                    // lands in the empty catch.
                    PessoaDto pessoaCadastrada = DadosSistema.GetService()
                                                             .Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AdicionarAsync(pessoaDto))
                                                             .Result;
                    // Without a document, the consumer stays the local one indicated earlier.
                    if (string.IsNullOrEmpty(documento))
                    {
                        return;
                    }

                    // Prefers the person as read from the local repository by the new id.
                    // Otherwise the service's copy is fetched, and the DTO returned by the add is
                    // used if that fetch gives nothing.
                    var pessoaRepositorio = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pessoaCadastrada.Id));
                    if (HelperObject.IsNotNull(pessoaRepositorio))
                    {
                        Seletor.Get<PainelDocumentoFiscal>().IndicarConsumidor(ConsumidorLocal.Criar().ComPessoa(pessoaRepositorio));
                        return;
                    }

                    PessoaDto Atualizacaopessoa = DadosSistema.GetService()
                                                              .Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoaCadastrada.Id));
                    Seletor.Get<PainelDocumentoFiscal>().IndicarConsumidor(HelperObject.IsNotNull(Atualizacaopessoa)
                        ? ConsumidorLocal.Criar().ComPessoa(Atualizacaopessoa)
                        : ConsumidorLocal.Criar().ComPessoa(pessoaCadastrada));
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                // Errors outside the inner block, such as the duplicate check or the update path,
                // are shown to the user.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // Runs after every return inside the try: goes back while the current panel is a
                // search panel and clears the fields.
                Seletor.VoltarEnquanto<IPainelBusca>();
                Limpar();
            }
        }

        /// <summary>
        /// Overwrites an existing registration with lookup data. It reads Consulta throughout, so
        /// it needs a completed lookup, which F2Method checks before calling it.
        /// </summary>
        public PessoaDto AtualizarCadastro(string documento)
        {
            PessoaDto pessoaCadastrada = DadosSistema.GetService()
                                                       .Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorDocumento(documento));

            // Resolves the municipality by name and UF; a MunicipioDtoNull result is kept as an
            // empty municipality in the address.
            BaseDto municipio = MunicipioValueObjectService.ObterMunicipioPorNomeESiglaUFDto(Consulta.Municipio, Consulta.Uf);

            pessoaCadastrada.Nome = Consulta.RazaoSocial;

            if (HelperObject.IsExactlyObject<JuridicaDto>(pessoaCadastrada.Juridica))
            {
                // The fantasy name falls back to the company name when the lookup's is empty or
                // contains "***".
                pessoaCadastrada.Juridica.NomeFantasia = Consulta.NomeFantasia.IsNullOrEmpty() || Consulta.NomeFantasia.Contains("***")
                    ? Consulta.RazaoSocial
                    : Consulta.NomeFantasia;
            }
            
            // The first e-mail becomes the principal one and the rest are appended to EmailsNfe.
            // Example: [a, b, c] gives principal a and appends b and c. Phones below follow the
            // same rule with Celulares.
            if (Consulta.Emails.Any())
            {
                pessoaCadastrada.EmailPrincipal = new EnderecoEletronicoDto {Endereco = Consulta.Emails.First()};
            
                var emails = pessoaCadastrada.EmailsNfe.ToList();
                emails.AddRange(
                    Consulta.Emails.Skip(1).Select(email => new EnderecoEletronicoDto { Endereco = email }));
                pessoaCadastrada.EmailsNfe = emails;
            }

            // The principal address is always replaced with the lookup's, even with empty parts.
            pessoaCadastrada.EnderecoPrincipal = new EnderecoDto
                                                 {
                                                     Logradouro = Consulta.Logradouro.ToStringEmptyWhenNull(),
                                                     Numero = Consulta.Numero.ToStringEmptyWhenNull(),
                                                     Complemento = Consulta.Complemento.ToStringEmptyWhenNull(),
                                                     Bairro = Consulta.Bairro.ToStringEmptyWhenNull(),
                                                     Municipio = HelperObject.Is< MunicipioDtoNull >(municipio) ? new MunicipioDtoNull() : (MunicipioDto) municipio,
                                                     Cep = Consulta.Cep.ToStringEmptyWhenNull()
                                                 };

            if (Consulta.Telefones.Any())
            {
                pessoaCadastrada.TelefonePrincipal = new TelefoneDto {Numero = Consulta.Telefones.First()};
            
                var telefones = pessoaCadastrada.Celulares.ToList();
                telefones.AddRange(
                    Consulta.Telefones.Skip(1).Select(telefone => new TelefoneDto {Numero = telefone}));
                pessoaCadastrada.Celulares = telefones;
            }

            // IE choice matches ConsultarCnpj, with the UF taken from the first IE.
            if (HelperObject.IsNotNull(Consulta.Ies) && Consulta.Ies.Any())
            {
                pessoaCadastrada.Ie =
                    new IEDto
                    {
                        Numero = Consulta.Ies?
                                         .FirstOrDefault(x => x.UF.Equals(Consulta.Uf))?.Numero.ToStringEmptyWhenNull() ??
                                 Consulta.Ies.FirstOrDefault()
                                         .Numero.ToStringEmptyWhenNull(),
                        Uf = Consulta.Ies?.FirstOrDefault()
                                     .UF.ObterPorSigla()
                                     .ProjectedAsDto(),
                    };
            }

            // Blocks on the asynchronous update and returns the saved person.
            return DadosSistema.GetService()
                               .Canal<IPessoaModuleService, Task<PessoaDto>>(x => x.AtualizarAsync(pessoaCadastrada))
                               .Result;
        }

        /// <summary>
        /// Resets all inputs and puts the selector back on its first option. Clearing Consulta
        /// means the next confirmation is not treated as coming from a lookup.
        /// </summary>
        protected override void Limpar()
        {
            _cnpj?.Valor.Limpar();
            _cpf?.Valor.Limpar();
            _ie?.Limpar();
            _nome?.Limpar();
            _endereco?.Limpar();
            _whatsApp?.Limpar();
            _email?.Limpar();
            _itemFiltro?.PosicionarNoPrimeiro();
            _enderecoPrincipal?.Limpar();
            _enderecoEntrega?.Limpar();
            Consulta = null;
        }

        public override string Titulo
        {
            get { return "Indicar consumidor"; }
        }

        public ICommand CtrlF3Command { get; protected set; }
        /// <summary>
        /// Shortcut hint matching CtrlF3Command.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos => new List<string>{"[ Ctrl + F3 ] Pesquisar consumidor"};

        public KeyGestureCustom Key
        {
            // F3 is the gesture that opens this panel from the ribbon.
            get { return new KeyGestureCustom(System.Windows.Input.Key.F3); }
        }

        public string ToolTip
        {
            // The address is mentioned only for ECF emitters, the only case where the free-text
            // address field is in Campos.
            get { return _emissorService?.Is<IEcfService>() != true ? "Indicar documento, nome, whatsapp e e-mail do consumidor" : "Indicar documento, nome, whatsapp, e-mail e endereço do consumidor"; }
        }
    }
}
