/*
 * Mutable set of role flags plus a person type, shared by reference across the document validators
 * so that each can withdraw roles. Each group setter assigns a fixed subset of roles and then the
 * person type, and roles outside that subset keep their current values. A fresh instance has every
 * flag false and TipoPessoa at the enum's default. The validators shown in the Objects classes
 * only ever pass false, so after the initial setup they can turn a role off but never back on.
 */
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class TipoCadastroPessoaConversao
    {
        public TipoCadastroPessoaConversao()
        {
        }

        #region Métodos

        /// <summary>
        /// Touches only the customer, supplier, carrier, card-administrator and agreement roles.
        /// For example, calling it after SetarFisica with vendedor true leaves Vendedor true.
        /// </summary>
        public void SetarJuridica(bool cliente, bool fornecedor, bool transportadora, bool administradoraCartao = false, bool convenio = false)
        {
            SetarCliente(cliente);
            SetarFornecedor(fornecedor);
            SetarTransportadora(transportadora);
            SetarAdministradoraDeCartao(administradoraCartao);
            SetarConvenio(convenio);
            SetarTipoPessoa(TipoPessoa.Juridica);
        }

        /// <summary>
        /// Covers eleven natural-person roles; AdministradoraDeCartao and Convenio are left
        /// unchanged.
        /// </summary>
        public void SetarFisica(bool cliente, bool fornecedor, bool transportadora, bool vendedor = false,
            bool tecnico = false, bool contabilista = false, bool medico = false, bool farmaceutico = false,
            bool paciente = false, bool entregador = false, bool frentista = false)
        {
            SetarCliente(cliente);
            SetarFornecedor(fornecedor);
            SetarTransportadora(transportadora);
            SetarVendedor(vendedor);
            SetarTecnico(tecnico);
            SetarContabilista(contabilista);
            SetarMedico(medico);
            SetarFamaceutico(farmaceutico);
            SetarPaciente(paciente);
            SetarEntregador(entregador);
            SetarFrentista(frentista);
            SetarTipoPessoa(TipoPessoa.Fisica);
        }

        /// <summary>
        /// Sets only the three trade roles; every other flag keeps its value.
        /// </summary>
        public void SetarEstrangeira(bool cliente, bool fornecedor, bool transportadora)
        {
            SetarCliente(cliente);
            SetarFornecedor(fornecedor);
            SetarTransportadora(transportadora);
            SetarTipoPessoa(TipoPessoa.Estrangeira);
        }

        /// <summary>
        /// Cnpj validation calls this directly to demote a failed company to Fisica without
        /// touching any role flag.
        /// </summary>
        public void SetarTipoPessoa(TipoPessoa tipoPessoa)
        {
            TipoPessoa = tipoPessoa;
        }

        public void SetarCliente(bool cliente)
        {
            Cliente = cliente;
        }

        public void SetarFornecedor(bool fornecedor)
        {
            Fornecedor = fornecedor;
        }

        public void SetarTransportadora(bool transportadora)
        {
            Transportadora = transportadora;
        }

        public void SetarAdministradoraDeCartao(bool administradoraDeCartao)
        {
            AdministradoraDeCartao = administradoraDeCartao;
        }

        public void SetarConvenio(bool convenio)
        {
            Convenio = convenio;
        }

        public void SetarVendedor(bool vendedor)
        {
            Vendedor = vendedor;
        }

        public void SetarTecnico(bool tecnico)
        {
            Tecnico = tecnico;
        }

        public void SetarMedico(bool medico)
        {
            Medico = medico;
        }

        public void SetarContabilista(bool contabilista)
        {
            Contabilista = contabilista;
        }

        public void SetarFamaceutico(bool farmaceutico)
        {
            Farmaceutico = farmaceutico;
        }

        public void SetarPaciente(bool paciente)
        {
            Paciente = paciente;
        }

        public void SetarEntregador(bool entregador)
        {
            Entregador = entregador;
        }

        public void SetarFrentista(bool frentista)
        {
            Frentista = frentista;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Private setters make the Setar methods the only way to change these flags.
        /// </summary>
        public bool Cliente { get; private set; }
        public bool Fornecedor { get; private set; }
        public bool Transportadora { get; private set; }
        public bool AdministradoraDeCartao { get; private set; }
        public bool Convenio { get; private set; }
        public bool Vendedor { get; private set; }
        public bool Tecnico { get; private set; }
        public bool Medico { get; private set; }
        public bool Contabilista { get; private set; }
        public bool Farmaceutico { get; private set; }
        public bool Paciente { get; private set; }
        public bool Entregador { get; private set; }
        public bool Frentista { get; private set; }
        /// <summary>
        /// Set by each group setter and by SetarTipoPessoa; it is not derived from the role flags.
        /// </summary>
        public TipoPessoa TipoPessoa { get; private set; }

        #endregion
    }
}
