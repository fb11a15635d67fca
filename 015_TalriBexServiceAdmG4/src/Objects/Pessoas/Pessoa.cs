/*
 * Merges several role records (customer, supplier, carrier, accountant, seller, technician) that
 * belong to one person into a single record. PessoaLista calls the role setters in a fixed order
 * and then calls SetarPessoa. The first role that is passed in becomes the base for Ativo, Nome
 * and Comentario. Fields such as Nome_Fantasia, Dia_De_Acerto, Data_Nasc and EnderecoPrincipal
 * keep the first usable value they receive. Telefone, Documento and EnderecoEletronico are rebuilt
 * for each role, so the last role wins for those. SetarPessoa then assigns a sequential code and
 * derives TipoPessoa and Classificacao from the merged roles.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;
using TalriBex.ServiceAdmG4.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Pessoa : IPessoaBase
    {
        /// <summary>
        /// Set only by the first role setter that gets a non-null record. SetarPessoa reads it, so
        /// at least one role must be set before SetarPessoa is called.
        /// </summary>
        private PessoaBase _pessoaBase;
        /// <summary>
        /// The full list of custom field definitions. Each role setter filters it by Modulo before
        /// turning that role's values into InformacaoCampoPersonalizado entries.
        /// </summary>
        private readonly IEnumerable<CampoPersonalizado> _camposPersonalizados;

        public Pessoa(IEnumerable<CampoPersonalizado> camposPersonalizados)
        {
            // Init is called on the three builder types here, before the role setters call their
            // Get methods.
            DocumentoBase.Init();
            TelefoneBase.Init();
            EnderecoEletronicoBase.Init();

            InformacoesCamposPersonalizados = new List<InformacaoCampoPersonalizado>();

            _camposPersonalizados = camposPersonalizados;

        }

        #region IPessoaBase

        public string Codigo { get; private set; }
        public bool Ativo { get; private set; }
        public int Dia_De_Acerto { get; private set; }
        public string Nome { get; private set; }
        public string Nome_Fantasia { get; private set; }
        public string Comentario { get; private set; }
        public DateTime Data_Nasc { get; private set; }
        public TipoPessoa TipoPessoa { get; private set; }
        public Classificacao Classificacao { get; private set; }

        #endregion

        public IClienteBase Cliente { get; private set; }
        public IContabilistaBase Contabilista { get; private set; }
        public IFornecedorBase Fornecedor { get; private set; }
        public IVendedorBase Vendedor { get; private set; }
        public IColaboradorBase Tecnico { get; private set; }
        public ITransporteBase Transporte { get; private set; }
        public IDocumentoBase Documento { get; private set; }
        public ITelefoneBase Telefone { get; private set; }
        public IEnderecoEletronicoBase EnderecoEletronico { get; private set; }

        /// <summary>
        /// Holds the codes of every source record for this role, joined by commas. It stays empty
        /// when the role is absent.
        /// </summary>
        public string CodigoCliente { get; private set; } = string.Empty;

        public string CodigoTransportadora { get; private set; } = string.Empty;

        public string CodigoFornecedor { get; private set; } = string.Empty;

        public string CodigoVendedor { get; private set; } = string.Empty;
        public string CodigoTecnico { get; private set; } = string.Empty;

        public EnderecoBase EnderecoPrincipal { get; private set; }
        public EnderecoBase EnderecoEntrega { get; private set; }
        public EnderecoBase EnderecoCobranca { get; private set; }

        /// <summary>
        /// Shared by all roles, so custom field entries from customer, supplier and carrier records
        /// pile up in one list.
        /// </summary>
        public IList<InformacaoCampoPersonalizado> InformacoesCamposPersonalizados { get; }

        /// <summary>
        /// First caller wins, and later calls are ignored. With the order PessoaLista uses, a
        /// person who is both customer and supplier takes Ativo, Nome and Comentario from the
        /// customer record.
        /// </summary>
        private void SetarPessoaBase(PessoaBase pessoaBase)
        {
            if (_pessoaBase.IsNotNull())
                return;

            _pessoaBase = pessoaBase;
        }

        /// <summary>
        /// The setter returns at once when there is no customer record, leaving this role and
        /// CodigoCliente as they were. codigos can list more than one customer code sharing the
        /// same document, while only the first customer record supplies the data.
        /// </summary>
        public void SetarCliente(Cliente cliente, IEnumerable<string> codigos)
        {
            if (cliente.IsNull())
                return;

            Cliente = new ClienteBase(cliente);

            SetarPessoaBase(cliente);
            SetarPessoaDependencias(cliente);

            // For example, codes "10" and "25" become "10,25".
            CodigoCliente = string.Join(",", codigos);

            // Only definitions whose ModuloOrigem is Clientes are matched against the customer's
            // dictionary.
            GerarInformacaoCampoPersonalizado(_camposPersonalizados.Where(c => c.ModuloOrigem == Modulo.Clientes), cliente.InformacoesCamposPersonalizados);

            SetarNomeFantasia(cliente.Nome_Fantasia);
            SetarDiaAcerto(cliente.Dia_De_Acerto);

            // The delivery and billing addresses are copied only when all six required fields are
            // filled. Unlike EnderecoPrincipal, a later customer call would overwrite them.
            if (cliente.EnderecoEntregaValido)
                EnderecoEntrega = cliente.EnderecoEntrega;

            if (cliente.EnderecoCobrancaValido)
                EnderecoCobranca = cliente.EnderecoCobranca;
        }

        /// <summary>
        /// Follows the same path as SetarCliente but with Fornecedores custom fields. There is no
        /// day of settlement and no delivery or billing address.
        /// </summary>
        public void SetarFornecedor(Fornecedor fornecedor, IEnumerable<string> codigos)
        {
            if (fornecedor.IsNull())
                return;

            Fornecedor = new FornecedorBase(fornecedor);

            SetarPessoaBase(fornecedor);
            SetarPessoaDependencias(fornecedor);

            CodigoFornecedor = string.Join(",", codigos);

            GerarInformacaoCampoPersonalizado(_camposPersonalizados.Where(c => c.ModuloOrigem == Modulo.Fornecedores), fornecedor.InformacoesCamposPersonalizados);

            SetarNomeFantasia(fornecedor.Nome_Fantasia);
        }

        /// <summary>
        /// Sets only the role, the base and the dependencies. The mere presence of this role later
        /// forces TipoPessoa to Fisica.
        /// </summary>
        public void SetarContabilista(Contabilista contabilista)
        {
            if (contabilista.IsNull())
                return;

            Contabilista = new ContabilistaBase(contabilista);

            SetarPessoaBase(contabilista);
            SetarPessoaDependencias(contabilista);
        }

        /// <summary>
        /// CodigoTecnico takes a single code, unlike the comma-joined lists of the customer,
        /// supplier and carrier roles.
        /// </summary>
        public void SetarTecnico(Tecnico tecnico)
        {
            if (tecnico.IsNull())
                return;

            Tecnico = new ColaboradorBase(tecnico);

            SetarPessoaBase(tecnico);
            SetarPessoaDependencias(tecnico);

            CodigoTecnico = tecnico.Codigo;

            SetarDiaAcerto(tecnico.Dia_De_Acerto);
            SetarDataNascimento(tecnico.Data_Nasc);
        }

        /// <summary>
        /// Mirrors SetarTecnico: it records the seller's single code and offers its Dia_De_Acerto
        /// and Data_Nasc if none was set earlier.
        /// </summary>
        public void SetarVendedor(Vendedor vendedor)
        {
            if (vendedor.IsNull())
                return;

            Vendedor = new VendedorBase(vendedor);

            SetarPessoaBase(vendedor);
            SetarPessoaDependencias(vendedor);

            CodigoVendedor = vendedor.Codigo;

            SetarDiaAcerto(vendedor.Dia_De_Acerto);
            SetarDataNascimento(vendedor.Data_Nasc);
        }


        /// <summary>
        /// Follows the same path as SetarCliente but with Transportes custom fields and no address
        /// or settlement day.
        /// </summary>
        public void SetarTransportadora(Transporte transporte, IEnumerable<string> codigos)
        {
            if (transporte.IsNull())
                return;

            Transporte = new TransporteBase(transporte);

            SetarPessoaBase(transporte);
            SetarPessoaDependencias(transporte);

            CodigoTransportadora = string.Join(",", codigos);

            GerarInformacaoCampoPersonalizado(_camposPersonalizados.Where(c => c.ModuloOrigem == Modulo.Transportes), transporte.InformacoesCamposPersonalizados);

            SetarNomeFantasia(transporte.Nome_Fantasia);
        }

        /// <summary>
        /// codigo is a counter shared by the caller across all people. It is incremented before
        /// use, so a caller starting at 0 gives the first person Codigo "1" and leaves the counter
        /// at 1 for the next person.
        /// </summary>
        public void SetarPessoa(ref int codigo)
        {
            codigo = codigo + 1;
            Codigo = codigo.ToString();

            // Uses _pessoaBase, which must already be set by a role setter.
            Ativo = _pessoaBase.Ativo;
            Nome = _pessoaBase.Nome;
            Comentario = _pessoaBase.Comentario;

            // Runs after all role setters, because both checks read Contabilista, Cliente and
            // Documento.
            ValidarTipoPessoa();
            ValidarClassificacao();
        }

        /// <summary>
        /// Keeps the first non-empty fantasy name. A later role can fill it only while it is still
        /// null or empty.
        /// </summary>
        private void SetarNomeFantasia(string nomeFantasia)
        {
            if (Nome_Fantasia.IsNotNullOrEmpty())
                return;

            Nome_Fantasia = nomeFantasia;
        }

        /// <summary>
        /// Zero or a negative value counts as unset, so a later role can replace it.
        /// </summary>
        private void SetarDiaAcerto(int diaAcerto)
        {
            if (Dia_De_Acerto > 0)
                return;

            Dia_De_Acerto = diaAcerto;
        }
        /// <summary>
        /// DateTime.MinValue is treated as unset.
        /// </summary>
        private void SetarDataNascimento(DateTime dataNascimento)
        {
            if (Data_Nasc != DateTime.MinValue)
                return;

            Data_Nasc = dataNascimento;
        }

        /// <summary>
        /// Telefone, Documento and EnderecoEletronico are replaced on every call. EnderecoPrincipal
        /// is offered only when the role's own address is valid, and even then only the first one
        /// is kept.
        /// </summary>
        public void SetarPessoaDependencias(PessoaBase pessoaBase)
        {
            SetarTelefone(pessoaBase);
            SetarDocumento(pessoaBase);
            SetarEnderecoEletronico(pessoaBase);

            if (pessoaBase.EnderecoValido)
                SetarEndereco(pessoaBase.EnderecoPrincipal);
        }

        /// <summary>
        /// Copies all document fields from the role, including empty ones, through the
        /// DocumentoBase builder.
        /// </summary>
        private void SetarDocumento(IDocumentoBase documentoBase)
        {
            Documento = DocumentoBase.Get()
                                        .SetarCpf(documentoBase.Cpf)
                                        .SetarCnpj(documentoBase.Cnpj)
                                        .SetarIe(documentoBase.Ie)
                                        .SetarUfIe(documentoBase.UfIe)
                                        .SetarRg(documentoBase.Rg)
                                        .SetarDocUf(documentoBase.Doc_Uf)
                                        .SetarDocExpedidor(documentoBase.Doc_Expedidor)
                                        .SetarSuframa(documentoBase.Suframa);
        }

        private void SetarTelefone(ITelefoneBase telefoneBase)
        {
            Telefone = TelefoneBase.Get()
                                        .SetarTelefone(telefoneBase.Telefone)
                                        .SetarCelular(telefoneBase.Celular)
                                        .SetarFax(telefoneBase.Fax)
                                        .SetarContato(telefoneBase.Contato);

        }

        private void SetarEnderecoEletronico(IEnderecoEletronicoBase enderecoEletronicoBase)
        {
            // Whitespace is removed from Email, Email_Boleto and Http before they are stored.
            EnderecoEletronico = EnderecoEletronicoBase.Get()
                                                        .SetarEmail(enderecoEletronicoBase.Email.RemoverEspacosEmBranco())
                                                        .SetarEmailBoleto(enderecoEletronicoBase.Email_Boleto.RemoverEspacosEmBranco())
                                                        .SetarHttp(enderecoEletronicoBase.Http.RemoverEspacosEmBranco());
        }

        /// <summary>
        /// First valid main address wins; later roles cannot replace it.
        /// </summary>
        private void SetarEndereco(EnderecoBase enderecoBase)
        {
            if (EnderecoPrincipal.IsNotNull())
                return;

            EnderecoPrincipal = enderecoBase;
        }

        /// <summary>
        /// Checks run in order of priority. A Contabilista role gives Fisica; otherwise a customer
        /// foreign id gives Estrangeiro; otherwise a CNPJ gives Juridica; anything else gives
        /// Fisica. For example, a customer with both a foreign id and a CNPJ is Estrangeiro.
        /// </summary>
        private void ValidarTipoPessoa()
        {
            if (Contabilista.IsNotNull())
                TipoPessoa = TipoPessoa.Fisica;

            else if (Cliente?.Id_Estrangeiro.IsNotNullOrEmpty() ?? false)
                TipoPessoa = TipoPessoa.Estrangeiro;

            else if (Documento?.Cnpj.IsNotNullOrEmpty() ?? false)
                TipoPessoa = TipoPessoa.Juridica;

            else
                TipoPessoa = TipoPessoa.Fisica;
        }


        /// <summary>
        /// An empty or missing Ie, or no Documento at all, gives Isento; any other Ie gives
        /// ContribuinteICMS.
        /// </summary>
        private void ValidarClassificacao()
        {
            Classificacao = string.IsNullOrEmpty(Documento?.Ie) ?
                Classificacao.Isento :
                Classificacao.ContribuinteICMS;
        }

        /// <summary>
        /// Called by the role setters. Each matching definition with a non-empty value adds one
        /// entry that carries the definition, its Codigo, the value as a string and this person's
        /// Codigo converted by ToInt.
        /// </summary>
        public void GerarInformacaoCampoPersonalizado(IEnumerable<CampoPersonalizado> camposPersonalizados, IDictionary<string, object> informacoesCamposPersonalizados)
        {
            // Covers both a null and an empty dictionary, in which case nothing is added.
            if (informacoesCamposPersonalizados?.Any() != true)
                return;

            foreach (var campoPersonalizado in camposPersonalizados)
            {
                // The value is looked up by the definition's Campo name and turned into a string.
                // A null value gives null and is skipped below.
                var valor = informacoesCamposPersonalizados[campoPersonalizado.Campo]?.ToString();

                if (valor.IsNullOrEmpty())
                    continue;

                var informacaoCampoPersonalizado = new InformacaoCampoPersonalizado(Codigo.ToInt(),
                                                                                     valor,
                                                                                     campoPersonalizado.Codigo,
                                                                                     campoPersonalizado);

                InformacoesCamposPersonalizados.Add(informacaoCampoPersonalizado);
            }
        }
    }
}
