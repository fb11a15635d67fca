/*
 * Collects the addresses, phones, emails, web links, vehicles and registration values of a
 * Carteira through chained calls, then builds it in one step. Each Setar method overwrites one
 * slot and each Adicionar method appends to a list. Every one of them returns the same factory, so
 * calls can be chained in any order. Criar reads all slots and lists at the moment it is called
 * and passes them by position to the Carteira constructor. Nothing is validated here: slots never
 * set reach the constructor as null, and lists never filled reach it empty.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras
{
    /// <summary>
    /// Mutable builder whose state lasts across all chained calls. Criar never clears it, so
    /// reusing one instance for two Carteira objects carries the first one's list entries into the
    /// second.
    /// </summary>
    public class CarteiraFactory
    {
        #region Construtores

        /// <summary>
        /// Every list is created here, so the Adicionar methods and Criar never meet a null list. A
        /// factory passed straight to Criar hands over ten empty lists.
        /// </summary>
        public CarteiraFactory()
        {
            this._enderecosEntrega = new List<Endereco>();
            this._celulares = new List<TelefoneMovel>();
            this._emailsNfe = new List<Email>();
            this._emailsOrcamento = new List<Email>();
            this._emailsPedidoVenda = new List<Email>();
            this._emailsOrdemServico = new List<Email>();
            this._emailsPedidoCompra = new List<Email>();
            this._emailsCotacao = new List<Email>();
            this._veiculos = new List<Veiculo>();
            this._conjuntos = new List<Conjunto>();
        }

        #endregion Construtores

        #region Variáveis


        /// <summary>
        /// Single-value slots start as null and keep whatever the last Setar call stored. Passing
        /// null to a Setar method clears an earlier value.
        /// </summary>
        private Endereco _enderecoPrincipal = default(Endereco);
        private Endereco _enderecoCobranca = default(Endereco);
        /// <summary>
        /// The list fields are readonly, so the instance created in the constructor is the one
        /// Criar hands over; only its contents change.
        /// </summary>
        private readonly List<Endereco> _enderecosEntrega;
        private Endereco _enderecoOrcamento = default(Endereco);
        private TelefoneFixo _telefonePrincipal;
        private TelefoneFixo _telefoneComercial;
        private TelefoneFixo _telefoneFax;
        private TelefoneFixo _telefoneResidencial;
        private TelefoneMovel _telefoneWhatsApp;
        private readonly List<TelefoneMovel> _celulares;
        private Email _emailPrincipal;
        private Email _emailCobranca;
        private Email _emailComercial;
        private Email _emailOrcamento;
        private readonly List<Email> _emailsNfe;
        private readonly List<Email> _emailsOrcamento;
        private readonly List<Email> _emailsPedidoVenda;
        private readonly List<Email> _emailsOrdemServico;
        private readonly List<Email> _emailsPedidoCompra;
        private readonly List<Email> _emailsCotacao;
        private TelefoneMovel _telefoneCotacao;
        private Site _site;
        private MidiaSocial _facebook;
        private MidiaSocial _twitter;
        private MidiaSocial _googlePlus;
        private MidiaSocial _linkedIn;
        private readonly List<Veiculo> _veiculos;
        private readonly List<Conjunto> _conjuntos;
        private IE _ie;
        private string _cadastroEspecificoInss;
        private string _rntrc;

        #endregion Variáveis

        #region Métodos

        /// <summary>
        /// Overwrites rather than appends, so calling it twice keeps only the second address.
        /// </summary>
        public virtual CarteiraFactory SetarEnderecoPrincipal(Endereco endereco)
        {
            this._enderecoPrincipal = endereco;
            return this;
        }

        public virtual CarteiraFactory SetarEnderecoCobranca(Endereco endereco)
        {
            this._enderecoCobranca = endereco;
            return this;
        }

        /// <summary>
        /// Despite the Setar prefix, this appends to the delivery list instead of replacing it. A
        /// null argument is ignored, so setting A then B leaves two entries.
        /// </summary>
        public virtual CarteiraFactory SetarEnderecoEntrega(Endereco endereco)
        {
            if (endereco.IsNull())
            {
                return this;
            }

            this._enderecosEntrega.Add(endereco);

            return this;
        }

        /// <summary>
        /// A null sequence is ignored and null elements are filtered out. For example, [a, null, b]
        /// adds two addresses, and a later SetarEnderecoEntrega(c) brings the list to three.
        /// </summary>
        public virtual CarteiraFactory AdicionarEnderecosEntrega(IEnumerable<Endereco> enderecos)
        {
            if (enderecos.IsNull())
            {
                return this;
            }

            // The Where is evaluated inside AddRange, so the incoming sequence is enumerated here,
            // once, and not deferred to Criar.
            this._enderecosEntrega.AddRange(enderecos.Where(x => x.IsNotNull()));

            return this;
        }

        public virtual CarteiraFactory SetarEnderecoOrcamento(Endereco endereco)
        {
            this._enderecoOrcamento = endereco;
            return this;
        }

        /// <summary>
        /// The four fixed-line setters (principal, fax, comercial, residencial) each replace only
        /// their own field and never affect the others or the mobile list.
        /// </summary>
        public virtual CarteiraFactory SetarTelefonePrincipal(TelefoneFixo telefone)
        {
            this._telefonePrincipal = telefone;
            return this;
        }

        public virtual CarteiraFactory SetarTelefoneFax(TelefoneFixo telefone)
        {
            this._telefoneFax = telefone;
            return this;
        }

        public virtual CarteiraFactory SetarTelefoneComercial(TelefoneFixo telefone)
        {
            this._telefoneComercial = telefone;
            return this;
        }

        public virtual CarteiraFactory SetarTelefoneResidencial(TelefoneFixo telefone)
        {
            this._telefoneResidencial = telefone;
            return this;
        }

        public virtual CarteiraFactory SetarTelefoneWhatsApp(TelefoneMovel telefone)
        {
            this._telefoneWhatsApp = telefone;
            return this;
        }

        /// <summary>
        /// Skips a null sequence but, unlike AdicionarEnderecosEntrega, copies every element as
        /// given, including null ones.
        /// </summary>
        public virtual CarteiraFactory AdicionarCelulares(IEnumerable<TelefoneMovel> celulares)
        {
            if (celulares.IsNull())
            {
                return this;
            }

            this._celulares.AddRange(celulares);

            return this;
        }

        /// <summary>
        /// Single-item counterpart of AdicionarCelulares: a null phone is dropped, and a non-null
        /// one is appended after any already added.
        /// </summary>
        public virtual CarteiraFactory AdicionarCelular(TelefoneMovel celular)
        {
            if (celular.IsNull())
            {
                return this;
            }

            this._celulares.Add(celular);
            return this;
        }

        public virtual CarteiraFactory SetarEmailPrincipal(Email email)
        {
            this._emailPrincipal = email;
            return this;
        }

        public virtual CarteiraFactory SetarEmailCobranca(Email email)
        {
            this._emailCobranca = email;
            return this;
        }

        public virtual CarteiraFactory SetarEmailComercial(Email email)
        {
            this._emailComercial = email;
            return this;
        }

        /// <summary>
        /// This single budget email slot is separate from the list filled by
        /// AdicionarEmailsOrcamento, and both reach Criar as distinct arguments.
        /// </summary>
        public virtual CarteiraFactory SetarEmailOrcamento(Email email)
        {
            this._emailOrcamento = email;
            return this;
        }

        /// <summary>
        /// Same guard as the other email list methods: a null sequence does nothing. Otherwise
        /// elements are appended as given, with no null filtering and no duplicate check, and
        /// repeated calls accumulate.
        /// </summary>
        public virtual CarteiraFactory AdicionarEmailsNfe(IEnumerable<Email> emails)
        {
            if (emails.IsNull())
            {
                return this;
            }

            this._emailsNfe.AddRange(emails);

            return this;
        }

        public virtual CarteiraFactory AdicionarEmailsOrcamento(IEnumerable<Email> emails)
        {
            if (emails.IsNull())
            {
                return this;
            }

            this._emailsOrcamento.AddRange(emails);

            return this;
        }

        public virtual CarteiraFactory AdicionarEmailsPedidoVenda(IEnumerable<Email> emails)
        {
            if (emails.IsNull())
            {
                return this;
            }

            this._emailsPedidoVenda.AddRange(emails);

            return this;
        }

        public virtual CarteiraFactory AdicionarEmailsOrdemServico(IEnumerable<Email> emails)
        {
            if (emails.IsNull())
            {
                return this;
            }

            this._emailsOrdemServico.AddRange(emails);

            return this;
        }

        public virtual CarteiraFactory AdicionarEmailsPedidoCompra(IEnumerable<Email> emails)
        {
            if (emails.IsNull())
            {
                return this;
            }

            this._emailsPedidoCompra.AddRange(emails);

            return this;
        }

        public virtual CarteiraFactory AdicionarEmailsCotacao(IEnumerable<Email> emails)
        {
            if (emails.IsNull())
            {
                return this;
            }

            this._emailsCotacao.AddRange(emails);

            return this;
        }

        /// <summary>
        /// Stores a mobile phone in its own slot, apart from the celulares list and the WhatsApp
        /// slot.
        /// </summary>
        public virtual CarteiraFactory SetarTelefoneCotacao(TelefoneMovel telefone)
        {
            this._telefoneCotacao = telefone;
            return this;
        }

        public virtual CarteiraFactory SetarSite(Site site)
        {
            this._site = site;
            return this;
        }

        public virtual CarteiraFactory SetarFacebook(MidiaSocial midiaSocial)
        {
            this._facebook = midiaSocial;
            return this;
        }

        public virtual CarteiraFactory SetarTwitter(MidiaSocial midiaSocial)
        {
            this._twitter = midiaSocial;
            return this;
        }

        public virtual CarteiraFactory SetarGooglePlus(MidiaSocial midiaSocial)
        {
            this._googlePlus = midiaSocial;
            return this;
        }

        public virtual CarteiraFactory SetarLinkedIn(MidiaSocial midiaSocial)
        {
            this._linkedIn = midiaSocial;
            return this;
        }

        /// <summary>
        /// Appends all given vehicles. A null sequence is ignored, but null elements inside it are
        /// kept.
        /// </summary>
        public virtual CarteiraFactory AdicionarVeiculos(IEnumerable<Veiculo> veiculos)
        {
            if (veiculos.IsNull())
            {
                return this;
            }

            this._veiculos.AddRange(veiculos);

            return this;
        }

        /// <summary>
        /// A null vehicle is ignored, and a non-null one is appended after those already collected.
        /// </summary>
        public virtual CarteiraFactory AdicionarVeiculo(Veiculo veiculo)
        {
            if (veiculo.IsNull())
            {
                return this;
            }

            this._veiculos.Add(veiculo);

            return this;
        }

        public virtual CarteiraFactory AdicionarConjuntos(IEnumerable<Conjunto> conjuntos)
        {
            if (conjuntos.IsNull())
            {
                return this;
            }

            this._conjuntos.AddRange(conjuntos);

            return this;
        }

        /// <summary>
        /// Same pattern as AdicionarVeiculo: null is dropped, and anything else is appended without
        /// a duplicate check.
        /// </summary>
        public virtual CarteiraFactory AdicionarConjunto(Conjunto conjunto)
        {
            if (conjunto.IsNull())
            {
                return this;
            }

            this._conjuntos.Add(conjunto);

            return this;
        }

        /// <summary>
        /// The IE and the two string values are passed to Criar unchanged. An empty string is
        /// stored like any other value.
        /// </summary>
        public virtual CarteiraFactory SetarIE(IE ie)
        {
            this._ie = ie;
            return this;
        }

        public virtual CarteiraFactory SetarCadastroEspecificoINSS(string cadastroEspecificoInss)
        {
            this._cadastroEspecificoInss = cadastroEspecificoInss;
            return this;
        }

        public virtual CarteiraFactory SetarRntrc(string rntrc)
        {
            this._rntrc = rntrc;
            return this;
        }

        /// <summary>
        /// Builds from the current state without resetting it. A second call after more Adicionar
        /// calls therefore includes everything added before as well.
        /// </summary>
        public virtual Carteira Criar()
        {
            // Arguments are positional and must follow the constructor's parameter order. The
            // third position receives a literal null, and the delivery addresses travel as the
            // last argument. The social media slots go in the order Facebook, Google Plus,
            // Twitter, LinkedIn. The lists handed over are the factory's own objects, not
            // snapshots taken at this call.
            var carteira = new Carteira(this._enderecoPrincipal,
                                        this._enderecoCobranca,
                                        null,
                                        this._enderecoOrcamento,
                                        this._telefonePrincipal,
                                        this._telefoneComercial,
                                        this._telefoneFax,
                                        this._telefoneResidencial,
                                        this._telefoneWhatsApp,
                                        this._celulares,
                                        this._emailPrincipal,
                                        this._emailCobranca,
                                        this._emailComercial,
                                        this._emailOrcamento,
                                        this._emailsNfe,
                                        this._emailsOrcamento,
                                        this._emailsPedidoVenda,
                                        this._emailsOrdemServico,
                                        this._emailsPedidoCompra,
                                        this._emailsCotacao,
                                        this._telefoneCotacao,
                                        this._site,
                                        this._facebook,
                                        this._googlePlus,
                                        this._twitter,
                                        this._linkedIn,
                                        this._veiculos,
                                        this._ie,
                                        this._cadastroEspecificoInss,
                                        this._rntrc,
                                        this._conjuntos,
                                        this._enderecosEntrega);

            return carteira;
        }

        #endregion Métodos
    }
}
