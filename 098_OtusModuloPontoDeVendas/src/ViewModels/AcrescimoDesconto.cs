/*
 * Models a surcharge or a discount with an amount and an optional authorization, for binding in
 * the UI. Acrescimo and Desconto differ only in label, abbreviation and sign: ValorCalculo is
 * Valor for a surcharge and its negation for a discount. A caller creates one with Criar, sets the
 * amount with ComValor, then attaches an authorization with ComAutorizacao.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Acrescimo : AcrescimoDesconto
    {
        public override string Descricao => "[ + ] Acréscimo";

        public static Acrescimo Criar()
        {
            return new Acrescimo();
        }

        public Acrescimo ComValor(decimal valor)
        {
            // ComValor returns a fresh instance, so an Autorizacao already set on this one is not
            // carried over; call ComAutorizacao after ComValor.
            return new Acrescimo { Valor = valor };
        }

        public override string Sigla => "a";
    }

    public class Desconto : AcrescimoDesconto
    {

        public override string Descricao => "[ - ] Desconto";

        public static Desconto Criar()
        {
            return new Desconto();
        }

        public Desconto ComValor(decimal valor)
        {
            return new Desconto { Valor = valor };
        }

        /// <summary>
        /// A discount of Valor 5 gives ValorCalculo -5, so surcharges and discounts can be summed
        /// directly.
        /// </summary>
        public override decimal ValorCalculo => Valor * -1;

        public override string Sigla => "d";
    }

    public abstract class AcrescimoDesconto : BindableBase
    {
        public abstract string Descricao { get; }
        public abstract string Sigla { get; }
        public decimal Valor { get; protected set; }
        public virtual decimal ValorCalculo => Valor;

        public AutorizacaoDto Autorizacao { get; protected set; }

        /// <summary>
        /// Unlike ComValor, this changes the current instance and returns it.
        /// </summary>
        public AcrescimoDesconto ComAutorizacao(AutorizacaoDto autorizacaoDto)
        {
            Autorizacao = autorizacaoDto;
            return this;
        }
    }
}
