namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    /// <summary>
    /// Each setting pairs a stored value with the label passed to the base type; the parameterless
    /// constructors let the settings be created without a value.
    /// </summary>
    public class AccessKeyShipay : Tipos.Texto
    {
        public AccessKeyShipay(string valor) : base(valor, "Access Key")
        {
        }

        public AccessKeyShipay() : base()
        {
        }
    }
    public class CodigoRestauranteIfood : Tipos.Texto
    {
        public CodigoRestauranteIfood(string valor) : base(valor, "Código do restaurante no iFood (Merchant ID)")
        {
        }

        public CodigoRestauranteIfood() : base()
        {
        }
    }
    public class ConfirmarPedidosAutomaticamente : Tipos.Boleano
    {
        public ConfirmarPedidosAutomaticamente(bool valor) : base(valor, "Confirmar pedidos do iFood automaticamente")
        {
        }

        public ConfirmarPedidosAutomaticamente() : base()
        {
        }
    }
    /// <summary>
    /// Used together with TokenParametrizaSoft for the same API integration; both labels name it.
    /// </summary>
    public class LicencaParametrizaSoft : Tipos.Texto
    {
        public LicencaParametrizaSoft(string valor) : base(valor, "Licença para integração com API (ADV Integra/Parametriza Soft)")
        {
        }

        public LicencaParametrizaSoft() : base()
        {
        }
    }
    /// <summary>
    /// Sets how many records go in each query when the sanitation run sends its batches.
    /// </summary>
    public class NumeroRegistrosSaneamentoIMendes : Tipos.Inteiro
    {
        public NumeroRegistrosSaneamentoIMendes(int valor) : base(valor, "Número de registros para enviar por consulta ao executar Saneamento")
        {
        }

        public NumeroRegistrosSaneamentoIMendes() : base()
        {
        }
    }
    /// <summary>
    /// When true, the movement and financial modules open only after the user has opened a shift.
    /// </summary>
    public class PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto : Tipos.Boleano
    {
        public PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto(bool valor) : base(valor, "Permitir acesso à módulos de movimentação e financeiro somente se o usuário abrir o turno")
        {
        }

        public PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto() : base()
        {
        }
    }
    public class SecretKeyShipay : Tipos.Texto
    {
        public SecretKeyShipay(string valor) : base(valor, "Secret Key")
        {
        }

        public SecretKeyShipay() : base()
        {
        }
    }
    /// <summary>
    /// Derives from Senha rather than Texto, so this value gets the password type's handling
    /// instead of plain text.
    /// </summary>
    public class SenhaIfood : Tipos.Senha
    {
        public SenhaIfood(string valor) : base(valor, "Senha no iFood")
        {
        }

        public SenhaIfood() : base()
        {
        }
    }
    public class SolicitarVendedorAoLancarPreVenda : Tipos.Boleano
    {
        public SolicitarVendedorAoLancarPreVenda(bool valor) : base(valor, "Solicitar vendedor ao lançar pré-venda")
        {
        }

        public SolicitarVendedorAoLancarPreVenda() : base()
        {
        }
    }
    public class TokenParametrizaSoft : Tipos.Texto
    {
        public TokenParametrizaSoft(string valor) : base(valor, "Token para integração com API (ADV Integra/Parametriza Soft)")
        {
        }

        public TokenParametrizaSoft() : base()
        {
        }
    }
    public class UsuarioIfood : Tipos.Texto
    {
        public UsuarioIfood(string valor) : base(valor, "Usuário no iFood")
        {
        }

        public UsuarioIfood() : base()
        {
        }
    }
}
