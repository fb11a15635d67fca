/*
 * Declares five settings types, each a thin subclass of a shared Texto, Boleano or Senha base that
 * takes the value plus a fixed Portuguese label. Three hold iFood access data, one decides whether
 * iFood orders are confirmed automatically, and one decides whether a salesperson is asked for
 * when a pre-sale is entered.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class CodigoRestauranteIfood : Tipos.Texto
    {
        public CodigoRestauranteIfood(string valor) : base(valor, "Código do restaurante no iFood (Merchant ID)")
        {
        }

        /// <summary>
        /// The parameterless constructors call base() and pass no label, so each type can be built
        /// with a value or without one.
        /// </summary>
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
