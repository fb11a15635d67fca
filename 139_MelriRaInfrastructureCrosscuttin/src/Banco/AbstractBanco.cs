using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// What every bank shares: a slip is valid when it has a nosso número of digits, and the
    /// printed nosso número is its digits unless the bank adds its own check digit. A bank whose
    /// bar-code free field is not laid out here refuses to print a slip.
    /// </summary>
    public abstract class AbstractBanco : IBanco
    {
        protected AbstractBanco(int codigo, string digito, string nome)
        {
            Codigo = codigo;
            Digito = digito;
            Nome = nome;
        }

        public int Codigo { get; }
        public string Digito { get; }
        public string Nome { get; }

        public virtual void ValidaBoleto(Boleto.Boleto boleto)
        {
            if (boleto.NossoNumero.ApenasNumeros().Length == 0)
                throw new Exception($"Nosso número inválido para o banco {Nome}: {boleto.NossoNumero}");
        }

        public virtual string FormataNossoNumero(Boleto.Boleto boleto) => boleto.NossoNumero.ApenasNumeros();

        public void FormataNossoNumeroImpressao(Boleto.Boleto boleto)
        {
            boleto.NossoNumeroFormatado = FormataNossoNumero(boleto);
        }

        public virtual string FormataCampoLivre(Boleto.Boleto boleto)
        {
            throw new NotImplementedException($"Código de barras não implementado para o banco {Codigo:000} - {Nome}.");
        }

        public override string ToString() => $"{Codigo:000}-{Digito} {Nome}";
    }
}
