using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras
{
    /// <summary>
    /// Class Carteira.
    /// </summary>
    public class Carteira
    {
        /// <summary>
        /// This backing list is never null once the setter has run, because the setter replaces
        /// null with an empty list.
        /// </summary>
        private IEnumerable<Endereco> enderecosEntrega;

        /// <summary>
        /// Cria um objeto carteira.
        /// </summary>
        /// <param name="enderecoPrincipal">Endereço principal da carteira.</param>
        /// <param name="enderecoCobranca">Endereço de cobrança da carteira.</param>
        /// <param name="enderecoEntrega">Endereço de entrega da carteira.</param>
        /// <param name="enderecoOrcamento">Endereço de orçamento da carteira.</param>
        /// <param name="telefonePrincipal">Telefone principal da carteira.</param>
        /// <param name="telefoneComercial">Telefone comercial da carteira.</param>
        /// <param name="telefoneFax">Telefone fax da carteira.</param>
        /// <param name="telefoneResidencial">Telefone residencial da carteira.</param>
        /// <param name="telefoneWhatsApp">Telefone do WhatsApp da carteira.</param>
        /// <param name="celulares">Celulares da carteira.</param>
        /// <param name="emailPrincipal">Email principal da carteira.</param>
        /// <param name="emailCobranca">Email de cobrança da carteira.</param>
        /// <param name="emailComercial">Email comercial da carteira.</param>
        /// <param name="emailOrcamento">Email de orçamento da carteira.</param>
        /// <param name="emailsNfe">Emails da NFe.</param>
        /// <param name="emailsOrcamento">Emails de orçamentos gerados.</param>
        /// <param name="emailsPedidoVenda">Emails de pedidos de venda.</param>
        /// <param name="emailsOrdemServico">Emails de ordems de serviço.</param>
        /// <param name="emailsPedidoCompra">Emails de pedido de compra</param>
        /// <param name="emailsCotacao">Emails de Cotação.</param>
        /// <param name="telefoneCotacao">Telefone de Cotação.</param>
        /// <param name="site">Site da empresa.</param>
        /// <param name="facebook">Facebook da empresa.</param>
        /// <param name="googlePlus">GooglePlus da empresa.</param>
        /// <param name="twitter">Twitter da empresa.</param>
        /// <param name="linkedIn">LinkedIn da empresa.</param>
        /// <param name="veiculos">Veículos da carteira.</param>
        /// <param name="ie">Ie da Carteira.</param>
        /// <param name="cadastroEspecificoINSS">Cadastro específico INSS da Carteira.</param>
        /// <param name="rntrc">RNTRC da Carteira.</param>
        /// <param name="conjuntos">Conjuntos da Carteira.</param>
        /// <param name="enderecosEntrega">Endereços de Entrega da Carteira.</param>
        public Carteira(Endereco enderecoPrincipal = null,
                        Endereco enderecoCobranca = null,
                        Endereco enderecoEntrega = null,
                        Endereco enderecoOrcamento = null,
                        TelefoneFixo telefonePrincipal = null,
                        TelefoneFixo telefoneComercial = null,
                        TelefoneFixo telefoneFax = null,
                        TelefoneFixo telefoneResidencial = null,
                        TelefoneMovel telefoneWhatsApp = null,
                        IEnumerable<TelefoneMovel> celulares = null,
                        Email emailPrincipal = null,
                        Email emailCobranca = null,
                        Email emailComercial = null,
                        Email emailOrcamento = null,
                        IEnumerable<Email> emailsNfe = null,
                        IEnumerable<Email> emailsOrcamento = null,
                        IEnumerable<Email> emailsPedidoVenda = null,
                        IEnumerable<Email> emailsOrdemServico = null,
                        IEnumerable<Email> emailsPedidoCompra = null,
                        IEnumerable<Email> emailsCotacao = null,
                        TelefoneMovel telefoneCotacao = null,
                        Site site = null,
                        MidiaSocial facebook = null,
                        MidiaSocial googlePlus = null,
                        MidiaSocial twitter = null,
                        MidiaSocial linkedIn = null,
                        IEnumerable<Veiculo> veiculos = null,
                        IE ie = null,
                        string cadastroEspecificoINSS = null,
                        string rntrc = null,
                        IEnumerable<Conjunto> conjuntos = null,
                        IEnumerable<Endereco> enderecosEntrega = null)
        {
            this.EnderecoPrincipal = enderecoPrincipal;
            this.EnderecoCobranca = enderecoCobranca;
            // The explicit list wins whenever it has at least one item. Otherwise the single
            // delivery address becomes a one-item list, or null when it is also null. The setter
            // below turns that null into an empty list.
            this.EnderecosEntrega = enderecosEntrega.ToListEmptyWhenNull().Any() ? enderecosEntrega : (HelperObject.IsNull(enderecoEntrega) ? null : new List<Endereco>() { enderecoEntrega });
            // This must run after EnderecosEntrega is assigned, because EnderecoEntregaPadrao
            // reads the first item of that list. Swapping the two lines would leave
            // EnderecoEntrega null at this point.
            this.EnderecoEntrega = this.EnderecoEntregaPadrao;
            this.EnderecoOrcamento = enderecoOrcamento;
            this.TelefonePrincipal = telefonePrincipal;
            this.TelefoneComercial = telefoneComercial;
            this.TelefoneFax = telefoneFax;
            this.TelefoneResidencial = telefoneResidencial;
            this.TelefoneWhatsApp = telefoneWhatsApp;
            this.Celulares = celulares;
            this.EmailPrincipal = emailPrincipal;
            this.EmailCobranca = emailCobranca;
            this.EmailComercial = emailComercial;
            this.EmailOrcamento = emailOrcamento;
            this.EmailsNfe = emailsNfe;
            this.EmailsOrcamento = emailsOrcamento;
            this.EmailsPedidoVenda = emailsPedidoVenda;
            this.EmailsOrdemServico = emailsOrdemServico;
            this.EmailsPedidoCompra = emailsPedidoCompra;
            this.EmailsCotacao = emailsCotacao;
            this.TelefoneCotacao = telefoneCotacao;
            this.Site = site;
            this.Facebook = facebook;
            this.GooglePlus = googlePlus;
            this.Twitter = twitter;
            this.LinkedIn = linkedIn;
            this.Veiculos = veiculos;
            this.Ie = ie;
            // Empty strings are stored as null, so IsValid and other checks see a blank
            // registration as absent.
            this.CadastroEspecificoInss = cadastroEspecificoINSS.IsEmptyUseNull();
            this.RNTRC = rntrc.IsEmptyUseNull();
            this.Conjuntos = conjuntos;
        }

        /// <summary>
        /// Cria um objeto carteira vazio.
        /// </summary>
        public Carteira()
        {
        }

        /// <summary>
        /// Obtêm ou define o endereço principal.
        /// </summary>
        /// <value>O endereço.</value>
        public virtual Endereco EnderecoPrincipal { get; protected set; }

        /// <summary>
        /// Obtêm ou define o endereço de cobrança.
        /// </summary>
        /// <value>O endereço.</value>
        public virtual Endereco EnderecoCobranca { get; protected set; }
        
        /// <summary>
        /// Obtêm ou define o endereço de entrega.
        /// </summary>
        /// <value>O endereço.</value>
        public virtual Endereco EnderecoEntrega { get; protected set; }

        /// <summary>
        /// Obtêm ou define os endereços de entrega.
        /// </summary>
        /// <value>O endereço.</value>
        public virtual IEnumerable<Endereco> EnderecosEntrega
        {
            get
            {
                // If the stored list has items, it is returned as is. If it is empty, the single
                // EnderecoEntrega is offered as a one-item list. If neither is set, the result is
                // an empty list and never null.
                var enderecosEntrega = this.enderecosEntrega.ToListEmptyWhenNull();

                if (enderecosEntrega.Any())
                {
                    return enderecosEntrega;
                }
                else if(!this.EnderecoEntrega.IsNull())
                {
                    return new List<Endereco>() { this.EnderecoEntrega };
                }

                return enderecosEntrega;
            }
            protected set
            {
                // Null is normalised to an empty list, so the getter can call Any() without a null
                // check.
                this.enderecosEntrega = value.ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// Obtêm ou define o endereço de entrega padrão.
        /// </summary>
        /// <value>O endereço.</value>
        public virtual Endereco EnderecoEntregaPadrao
        {
            // This is null when there are no delivery addresses, because FirstOrDefault returns
            // null for an empty list of reference types.
            get { return this.EnderecosEntrega.FirstOrDefault(); }
        }

        /// <summary>
        /// Obtêm ou define o endereço de orçamento.
        /// </summary>
        /// <value>O endereço.</value>
        public virtual Endereco EnderecoOrcamento { get; protected set; }

        /// <summary>
        /// Obtém ou define o endereço de cobrança principal.
        /// </summary>
        /// <value>Endereço de cobrança principal.</value>
        public virtual Endereco EnderecoCobrancaPrincipal
        {
            get
            {
                // Billing falls back to the main address when no billing address is set.
                return this.EnderecoCobranca.IsNullUse(this.EnderecoPrincipal);
            }
        }

        /// <summary>
        /// Obtém ou define o endereço de entrega principal.
        /// </summary>
        /// <value>Endereço de entrega principal.</value>
        public virtual Endereco EnderecoEntregaPrincipal
        {
            get
            {
                // Delivery falls back to the main address when the delivery list yields nothing.
                return this.EnderecoEntregaPadrao.IsNullUse(this.EnderecoPrincipal);
            }
        }
        
        /// <summary>
        /// Obtém ou define o endereço de  orçamento principal.
        /// </summary>
        /// <value>Endereço de orçamento principal.</value>
        public virtual Endereco EnderecoOrcamentoPrincipal
        {
            get
            {
                return this.EnderecoOrcamento.IsNullUse(this.EnderecoPrincipal);
            }
        }

        /// <summary>
        /// Obtém ou define o endereço principal da carteira do tipo nacional.
        /// </summary>
        /// <value>Endereço principal nacional.</value>
        public virtual EnderecoNacional EnderecoPrincipalNacional
        {
            // This is null when the main address is missing or is not an EnderecoNacional, such as
            // a foreign address.
            get => this.EnderecoPrincipal as EnderecoNacional;
        }

        /// <summary>
        /// Obtém o Proxy de endereço boleto.
        /// </summary>
        /// <value>EnderecoBoletoProxy</value>
        public virtual IEnderecoBoletoProxy EnderecoBoletoProxy
        {
            get
            {
                // A national visitor is always used here, so the billing-or-main address is read
                // as a domestic one.
                var visitor = new EnderecoNacionalVisitor();
                this.EnderecoCobrancaPrincipal.Visitar(visitor);

                // Municipio and Municipio.Uf are dereferenced without null checks, so both must be
                // set on the visited address. The e-mail is the billing e-mail only, with no
                // fallback to EmailPrincipal.
                return FluentFactory<EnderecoBoletoProxyFactory>.Init()
                                          .SetarLogradouro(visitor.Logradouro)
                                          .SetarBairro(visitor.Bairro)
                                          .SetarMunicipio(visitor.Municipio.Nome)
                                          .SetarCEP(visitor.CEP)
                                          .SetarComplemento(visitor.Complemento)
                                          .SetarNumero(visitor.Numero)
                                          .SetarUF(visitor.Municipio.Uf.Sigla)
                                          .SetarEmail(this.EmailCobranca?.Endereco)
                                          .Criar();
            }
        }

        /// <summary>
        /// Obtém o Proxy de endereço principal.
        /// </summary>
        /// <value>EnderecoProxy</value>
        public virtual IEnderecoProxy EnderecoPrincipalProxy
        {
            get { return this.EnderecoProxy(this.EnderecoPrincipal); }
        }

        /// <summary>
        /// Obtém o Proxy de endereço de entrega.
        /// </summary>
        /// <value>EnderecoProxy</value>
        public virtual IEnderecoProxy EnderecoEntregaProxy
        {
            get { return this.EnderecoProxy(this.EnderecoEntregaPadrao); }
        }

        /// <summary>
        /// Retorna o proxy do endereço.
        /// </summary>
        /// <param name="endereco">Endereco de referência.</param>
        /// <returns>Endereco Proxy.</returns>
        private IEnderecoProxy EnderecoProxy(Endereco endereco)
        {
            // A missing address yields a null proxy instead of an empty one.
            if (endereco.IsNull()) {
                return null;
            }

            EnderecoVisitor visitor;

            // EnderecoNacionalEntrega is tested before the plain national case, so a delivery
            // address gets its own visitor. The order matters if EnderecoNacionalEntrega derives
            // from EnderecoNacional.
            if (endereco.Is<EnderecoExterior>()) {
                visitor = new EnderecoExteriorVisitor();
            }
            else if (endereco.Is<EnderecoNacionalEntrega>()) {
                visitor = new EnderecoNacionalEntregaVisitor();
            }
            else {
                visitor = new EnderecoNacionalVisitor();
            }

            endereco.Visitar(visitor);

            // Each To<> cast is null for visitor types it does not match, so only the fields of
            // the chosen address kind are filled. The rest are passed as null.
            return FluentFactory<EnderecoProxyFactory>.Init()
                          .SetarLogradouro(visitor.Logradouro)
                          .SetarNumero(visitor.Numero)
                          .SetarComplemento(visitor.Complemento)
                          .SetarBairro(visitor.Bairro)
                          .SetarMunicipio(visitor.To<EnderecoNacionalVisitor>()?.Municipio)
                          .SetarCEP(visitor.To<EnderecoNacionalVisitor>()?.CEP)
                          .SetarCodigoPostal(visitor.To<EnderecoExteriorVisitor>()?.CodigoPostal)
                          .SetarPais(visitor.To<EnderecoExteriorVisitor>()?.Pais)
                          .SetarCnpjRecebedor(visitor.To<EnderecoNacionalEntregaVisitor>()?.CnpjRecebedor)
                          .SetarIeRecebedor(visitor.To<EnderecoNacionalEntregaVisitor>()?.IeRecebedor)
                          .Criar();
        }

        /// <summary>
        /// Obtém ou define o telefone principal.
        /// </summary>
        /// <value>telefone</value>
        public virtual TelefoneFixo TelefonePrincipal { get; protected set; }

        /// <summary>
        /// Obtém ou define o telefone comercial.
        /// </summary>
        /// <value>telefone</value>
        public virtual TelefoneFixo TelefoneComercial { get; protected set; }

        /// <summary>
        /// Obtém ou define o telefone fax.
        /// </summary>
        /// <value>O telefone.</value>
        public virtual TelefoneFixo TelefoneFax { get; protected set; }

        /// <summary>
        /// Obtém ou define o telefone residencial.
        /// </summary>
        /// <value>O telefone.</value>
        public virtual TelefoneFixo TelefoneResidencial { get; protected set; }

        /// <summary>
        /// Obtém ou define o telefone whatsapp.
        /// </summary>
        /// <value>O telefone.</value>
        public virtual TelefoneMovel TelefoneWhatsApp { get; protected set; }

        /// <summary>
        /// Obtém ou define os celulares.
        /// </summary>
        /// <value>Os telefones.</value>
        public virtual IEnumerable<TelefoneMovel> Celulares { get; protected set; }

        /// <summary>
        /// Obtém ou define o e-mail principal.
        /// </summary>
        /// <value>O e-mail.</value>
        public virtual Email EmailPrincipal { get; protected set; }

        /// <summary>
        /// Obtém ou define o e-mail de cobrança.
        /// </summary>
        /// <value>O e-mail de cobrança.</value>
        public virtual Email EmailCobranca { get; protected set; }

        /// <summary>
        /// Obtém ou define o e-mail comercial.
        /// </summary>
        /// <value>O e-mail comercial.</value>
        public virtual Email EmailComercial { get; protected set; }

        /// <summary>
        /// Obtém ou define o e-mail de orçamento.
        /// </summary>
        /// <value>O e-mail orçamento.</value>
        public virtual Email EmailOrcamento { get; protected set; }

        /// <summary>
        /// Obtém ou define a lista de emails da NFe.
        /// </summary>
        public virtual IEnumerable<Email> EmailsNfe { get; protected set; }

        /// <summary>
        /// Obtém ou define a lista de emails de orçamentos.
        /// </summary>
        public virtual IEnumerable<Email> EmailsOrcamento { get; protected set; }

        /// <summary>
        /// Adiciona o email de orçamento.
        /// </summary>
        /// <param name="emailOrcamento">Email orçamento.</param>
        public virtual void AdicionarEmailOrcamento(Email emailOrcamento)
        {
            // A value is stored only when the list is still null. Once any list exists, whether
            // empty or not, the call changes nothing.
            if (this.EmailsOrcamento.IsNull())
            {
                this.EmailsOrcamento = new List<Email>() { emailOrcamento };
            }
        }

        /// <summary>
        /// Obtém ou define a lista de emails de pedidos de venda.
        /// </summary>
        public virtual IEnumerable<Email> EmailsPedidoVenda { get; protected set; }

        /// <summary>
        /// Obtém ou define a lista de emails de ordens de serviço.
        /// </summary>
        public virtual IEnumerable<Email> EmailsOrdemServico { get; protected set; }

        /// <summary>
        /// Obtém ou define a lista de emails de pedidos de compra.
        /// </summary>
        public virtual IEnumerable<Email> EmailsPedidoCompra { get; protected set; }

        /// <summary>
        /// Obtém ou define a lista de emails de cotação.
        /// </summary>
        /// <value>Emails.</value>
        public virtual IEnumerable<Email> EmailsCotacao { get; protected set; }

        /// <summary>
        /// Obtém ou define telefone de cotação.
        /// </summary>
        public virtual TelefoneMovel TelefoneCotacao { get; protected set; }

        /// <summary>
        /// Obtém a lista de emails de cotação ou, se vazia, a lista de emails de pedidos de compra.
        /// Para ser usado na geração dos Request na integração B2B.
        /// </summary>
        public virtual IEnumerable<Email> EmailsCotacaoOuPedidoCompra
        {
            get
            {
                // An empty cotação list counts the same as null, so the pedido de compra list is
                // used in both cases. That fallback may itself be null.
                return this.EmailsCotacao.ToListEmptyWhenNull().Any() ? this.EmailsCotacao : this.EmailsPedidoCompra;
            }
        }

        /// <summary>
        /// Obtém o endereco de cobrança principal.
        /// </summary>
        /// <value>Email endereco de cobranca principal.</value>
        public virtual Email EmailCobrancaPrincipal
        {
            get
            {
                return this.EmailCobranca.IsNullUse(this.EmailPrincipal);
            }
        }

        /// <summary>
        /// Obtém o endereco comercial principal.
        /// </summary>
        /// <value>Email endereco comercial.</value>
        public virtual Email EmailComercialPrincipal
        {
            get
            {
                return this.EmailComercial.IsNullUse(this.EmailPrincipal);
            }
        }

        /// <summary>
        /// Obtém o endereco de orçamento principal.
        /// </summary>
        /// <value>Email endereco orçamento.</value>
        public virtual Email EmailOrcamentoPrincipal
        {
            get
            {
                return this.EmailOrcamento.IsNullUse(this.EmailPrincipal);
            }
        }

        /// <summary>
        /// Obtém emails da NFe principal.
        /// </summary>
        /// <value>Emails NFe.</value>
        public virtual IEnumerable<Email> EmailsNfePrincipal
        {
            get
            {
                // With no NFe e-mails, this falls back to the main e-mail alone. If the main
                // e-mail is also missing, the result is an empty list rather than null.
                if(this.EmailsNfe == null || !this.EmailsNfe.Any())
                {
                    var value = !this.EmailPrincipal.IsNull() ? new List<Email>() { this.EmailPrincipal } : new List<Email>();

                    return value;
                }

                return this.EmailsNfe;
            }
        }

        /// <summary>
        /// Obtém ou define o site.
        /// </summary>
        /// <value>O site.</value>
        public virtual Site Site { get; protected set; }

        /// <summary>
        /// Obtém ou define o facebook.
        /// </summary>
        /// <value>Mídia Social.</value>
        public virtual MidiaSocial Facebook { get; protected set; }

        /// <summary>
        /// Obtém ou define o google plus.
        /// </summary>
        /// <value>Mídia Social.</value>
        public virtual MidiaSocial GooglePlus { get; protected set; }

        /// <summary>
        /// Obtém ou define o twitter.
        /// </summary>
        /// <value>Mídia Social.</value>
        public virtual MidiaSocial Twitter { get; protected set; }

        /// <summary>
        /// Obtém ou define o linkedIn.
        /// </summary>
        /// <value>Mídia Social.</value>
        public virtual MidiaSocial LinkedIn { get; protected set; }

        /// <summary>
        /// Obtém ou define a lista de veículos.
        /// </summary>
        /// <value>Veiculos.</value>
        public virtual IEnumerable<Veiculo> Veiculos { get; protected set; }

        /// <summary>
        /// Obtém ou define a lista de conjuntos.
        /// </summary>
        /// <value>Conjuntos.</value>
        public virtual IEnumerable<Conjunto> Conjuntos { get; protected set; }

        /// <summary>
        /// Obtém se a carteira não está com a IE isenta.
        /// </summary>
        /// <value>Se a IE não for isenta, retorna verdadeiro, do contrário, falso.</value>
        public virtual bool TemIe
        {
            get
            {
                // This is also true when Ie is null, because it only negates TemIeIsento.
                return !this.TemIeIsento;
            }
        }

        /// <summary>
        /// Obtém se a carteira está sem a IE informada.
        /// </summary>
        /// <value>Se o campo estiver vazio, retorna verdadeiro, do contrário, falso.</value>
        public virtual bool NaoPossuiIe
        {
            get
            {
                return this.Ie.IsNull();
            }
        }

        /// <summary>
        /// Obtém se o cliente possui isenção de IE.
        /// </summary>
        /// <value>Se o campo estiver preenchido com a palavra isento, retorna verdadeiro. Se não, retorna falso.</value>
        public virtual bool TemIeIsento
        {
            get
            {
                // The match ignores case, so "Isento" and "ISENTO" both count, as does any number
                // text that contains the word.
                return !this.Ie.IsNull() && this.Ie.Numero.ToLower().Contains("isento");
            }
        }

        /// <summary>
        /// Obtém ou define a IE da Carteira.
        /// </summary>
        /// <value>IE.</value>
        public virtual IE Ie { get; protected set; }

        /// <summary>
        /// Obtém ou define o Cadastro específico INSS.
        /// </summary>
        /// <value>Cadastro específico INSS.</value>
        public virtual string CadastroEspecificoInss { get; protected set; }

        /// <summary>
        /// Obtém ou define o RNTRC.
        /// </summary>
        /// <value>RNTRC.</value>
        public virtual string RNTRC { get; protected set; }

        /// <summary>
        /// Atualizar.
        /// </summary>
        /// <param name="carteira">Carteira.</param>
        public virtual void Atualizar(Carteira carteira)
        {
            // Ie is overwritten even when the incoming Ie is null.
            this.Ie = carteira.Ie;
            // This requires both records to have a national main address. Otherwise
            // EnderecoPrincipalNacional is null here.
            this.EnderecoPrincipalNacional.Atualizar(carteira.EnderecoPrincipalNacional);
        }

        /// <summary>
        /// Obtém o CEP de endereço nacional ou código postal de endereço exterior.
        /// </summary>
        /// <returns>CEP ou código postal do endereço principal.</returns>
        public virtual string ObterCepCodigoPostalEnderecoPrincipal()
        {
            // The empty string is the result whenever the cast or property access below throws,
            // for example when there is no main address.
            var cep = string.Empty;

            try
            {
                // Any address that is not national is read as EnderecoExterior.
                cep = this.EnderecoPrincipal is EnderecoNacional ? this.EnderecoPrincipal.To<EnderecoNacional>().Cep : this.EnderecoPrincipal.To<EnderecoExterior>().CodigoPostal;
            }
            catch (Exception)
            {
            }

            return cep;
        }

        /// <summary>
        /// Obtém se o agregado está válido.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public virtual bool IsValid
        {
            get
            {
                // This returns true at the first filled field, so the order of checks does not
                // change the result. Only the fields checked here count as data.
                if (!this.EnderecoPrincipal.IsNull())
                    return true;
                if (!this.EnderecoCobranca.IsNull())
                    return true;
                if (!this.EnderecoOrcamento.IsNull())
                    return true;
                // EnderecosEntrega never returns null, so Any() needs no null guard.
                if (this.EnderecosEntrega.Any())
                    return true;
                if (!this.TelefonePrincipal.IsNull())
                    return true;
                if (!this.TelefoneComercial.IsNull())
                    return true;
                if (!this.TelefoneFax.IsNull())
                    return true;
                if (!this.TelefoneResidencial.IsNull())
                    return true;
                if (!this.TelefoneWhatsApp.IsNull())
                    return true;
                if (this.Celulares.ToListEmptyWhenNull().Any())
                    return true;
                if (!this.EmailPrincipal.IsNull())
                    return true;
                if (!this.EmailCobranca.IsNull())
                    return true;
                if (!this.EmailComercial.IsNull())
                    return true;
                if (!this.EmailOrcamento.IsNull())
                    return true;
                if (this.EmailsNfe.ToListEmptyWhenNull().Any())
                    return true;
                if (!this.Site.IsNull())
                    return true;
                if (!this.Facebook.IsNull())
                    return true;
                if (!this.GooglePlus.IsNull())
                    return true;
                if (!this.Twitter.IsNull())
                    return true;
                if (!this.LinkedIn.IsNull())
                    return true;
                if (this.Veiculos.ToListEmptyWhenNull().Any())
                    return true;
                if (this.Conjuntos.ToListEmptyWhenNull().Any())
                    return true;
                if (!this.Ie.IsNull())
                    return true;
                if (!string.IsNullOrWhiteSpace(this.CadastroEspecificoInss))
                    return true;

                // CadastroEspecificoInss and RNTRC count only when they contain non-whitespace
                // text.
                return !string.IsNullOrWhiteSpace(this.RNTRC);
            }
        }

        /// <summary>
        /// Atualizar.
        /// </summary>
        /// <param name="carteira">Carteira.</param>
        /// <returns>Carteira.</returns>
        public virtual Carteira AtualizarCarteira(Carteira carteira)
        {
            // Ie is replaced unconditionally, including by null, while the other fields below
            // merge only when the incoming value is set.
            this.Ie = carteira.Ie;

            // When this record has no main phone, a new one is created from the incoming number
            // only, with its other two arguments null. Otherwise the existing phone is updated in
            // place.
            if (this.TelefonePrincipal.IsNull() && carteira.TelefonePrincipal.IsNotNull())
                this.TelefonePrincipal = new TelefoneFixo(carteira.TelefonePrincipal.Numero, null, null);
            else if (carteira.TelefonePrincipal.IsNotNull())
                this.TelefonePrincipal?.AtualizarTelefone(carteira.TelefonePrincipal);

            // This follows the same rule as the main phone: create from the number when missing,
            // update in place when present.
            if (this.TelefoneWhatsApp.IsNull() && carteira.TelefoneWhatsApp.IsNotNull())
                this.TelefoneWhatsApp = new TelefoneMovel(carteira.TelefoneWhatsApp.Numero, null, null);
            else if (carteira.TelefoneWhatsApp.IsNotNull())
                this.TelefoneWhatsApp?.AtualizarTelefone(carteira.TelefoneWhatsApp);

            // This is skipped when this record's main address is not national. The incoming
            // address may still be null.
            this.EnderecoPrincipalNacional?.AtualizarEnderecoPrincipal(carteira.EnderecoPrincipalNacional);

            // A missing main e-mail is built from the incoming address and contact. An existing
            // one is updated in place.
            if (this.EmailPrincipal.IsNull() && carteira.EmailPrincipal.IsNotNull())
            {
                this.EmailPrincipal = new Email(carteira.EmailPrincipal?.Endereco, carteira.EmailPrincipal.Contato);
            }
            else if (carteira.EmailPrincipal.IsNotNull())
            {
                this.EmailPrincipal?.AtualizarEmailPrincipal(carteira.EmailPrincipal);
            }

            // Only the first incoming mobile number is checked against the current list. If it is
            // already present, none of the incoming numbers are added.
            if (carteira.Celulares.ToListEmptyWhenNull().Any())
            {
                // Union removes duplicates by the element type's own equality, not by Numero.
                if (!this.Celulares.ToListEmptyWhenNull().Any(x => x.Numero.Equals(carteira.Celulares.FirstOrDefault().Numero)))
                    this.Celulares = this.Celulares.ToListEmptyWhenNull().Union(carteira.Celulares).ToListEmptyWhenNull();
            }

            // This returns the same instance so the call can be chained.
            return this;
        }

        /// <summary>
        /// Obtém o país do cliente.
        /// </summary>
        /// <returns>País.</returns>
        public virtual Pais ObterPais()
        {
            // Municipio and Uf must be set on a national address.
            if (this.EnderecoPrincipal is EnderecoNacional) { 
                return this.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf.Pais;
            }

            // Any address that is not national is treated as foreign, so the main address must be
            // set.
            return this.EnderecoPrincipal.To<EnderecoExterior>().Pais;
        }

        /// <summary>
        /// Obtém a sigla do estado do endereço do cliente.
        /// </summary>
        /// <returns>Sigla do estado.</returns>
        public virtual string ObterSiglaUfEnderecoPrincipal()
        {
            if (this.EnderecoPrincipal is EnderecoNacional)
            {
                return this.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf.Sigla;
            }

            // This is returned for any main address that is not national, including a missing one.
            return "EX";
        }

        /// <summary>
        /// Obtém o DDD se o cliente possui um telefone principal.<br />
        /// Apenas se o telefone for de um cliente nacional.
        /// </summary>
        /// <returns>DDD caso seja nacional, caso contrário, nulo.</returns>
        public virtual string ObterDDDTelefonePrincipal()
        {
            string phoneNumber;
            // This is null when there is no main phone, or when it has fewer than 8 digits after
            // formatting is removed.
            if (this.TelefonePrincipal != null)
            {
                phoneNumber = this.TelefonePrincipal.Numero.ApenasNumeros();
                if (!string.IsNullOrEmpty(phoneNumber))
                {
                    // Numbers of 8 to 11 digits use a 2-character area code. Numbers of 12 or more
                    // use 3. For example, 1133334444 has 10 digits and takes a 2-character prefix,
                    // while 011333344444 has 12 digits and takes a 3-character prefix.
                    if (phoneNumber.Length >= 8)
                    {
                        if (phoneNumber.Length < 12)
                        {
                            return phoneNumber.CopiarTexto(2);
                        }
                        return phoneNumber.CopiarTexto(3);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Obtém o numero do telefone se o cliente possui um telefone principal sem o DDD.<br />
        /// Apenas se o telefone for de um cliente nacional.
        /// </summary>
        /// <returns>Somente o número do telefone caso seja nacional, caso contrário, nulo.</returns>
        public virtual string ObterTelefonePrincipalSemDDD()
        {
            string phoneNumber;
            if (this.TelefonePrincipal != null)
            {
                // This uses the same digit rules as ObterDDDTelefonePrincipal, so both methods
                // split at the same point.
                phoneNumber = this.TelefonePrincipal.Numero.ApenasNumeros();
                if (!string.IsNullOrEmpty(phoneNumber))
                {
                    if (phoneNumber.Length >= 8)
                    {
                        if (phoneNumber.Length < 12)
                        {
                            // The remainder is the digit count minus the prefix length. For
                            // example, 10 digits leave 8 after a 2-character prefix.
                            return phoneNumber.CopiarTexto(2, phoneNumber.Length - 2, true);
                        }
                        return phoneNumber.CopiarTexto(3, phoneNumber.Length - 3, true);
                    }
                }
            }

            return null;
        }
    }
}
