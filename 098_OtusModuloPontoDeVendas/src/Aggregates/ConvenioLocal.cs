/*
 * Describes the agreement discount for a sale and renders it as a percentage or a currency amount.
 * The discount comes from a legal person's agreement data, or from a zero-percent "Nenhum" option.
 * ComPessoaDto and ComNenhum write the values onto the current instance and return a fresh copy
 * from Build.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ConvenioLocal
    {
        protected ConvenioLocal()
        {
        }

        private ConvenioLocal(string nome, decimal desconto, TipoDescontoConvenio tipoDesconto,
            PessoaDto pessoaDto)
        {
            Nome = nome;
            Desconto = desconto;
            TipoDesconto = tipoDesconto;
            PessoaDto = pessoaDto;
        }

        public string Nome { get; protected set; }
        public decimal Desconto { get; protected set; }
        public TipoDescontoConvenio TipoDesconto { get; protected set; }
        public PessoaDto PessoaDto { get; protected set; }

        public override string ToString()
        {
            // For example, a percentage Desconto of 10 reads "<Nome> desconto de: 10%". Any other
            // type is shown as a currency value.
            return TipoDesconto == TipoDescontoConvenio.Porcentagem
                    ? $"{Nome} desconto de: {Desconto}%"
                    : $"{Nome} desconto de R$ {Desconto.FormatarCampoValor()}";
        }

        public string TipoDescontoToString =>
                TipoDesconto == TipoDescontoConvenio.Porcentagem
                    ? $"Desconto de {Desconto}%"
                    : $"Desconto de R$ {Desconto.FormatarCampoValor()}";

        public static ConvenioLocal Criar()
        {
            return new ConvenioLocal();
        }

        public ConvenioLocal ComPessoaDto(PessoaDto pessoaDto)
        {
            Nome = pessoaDto.Nome;
            // Requires the DTO's Juridica and its Convenio to be present.
            Desconto = pessoaDto.Juridica.Convenio.Desconto;
            TipoDesconto = pessoaDto.Juridica.Convenio.TipoDesconto;
            PessoaDto = pessoaDto;

            return Build();
        }

        public ConvenioLocal ComNenhum()
        {
            Nome = "Nenhum";
            Desconto = decimal.Zero;
            TipoDesconto = TipoDescontoConvenio.Porcentagem;
            // PessoaDtoNull keeps PessoaDto non-null for this option.
            PessoaDto = new PessoaDtoNull();

            return Build();
        }

        private ConvenioLocal Build()
        {
            return new ConvenioLocal(Nome, Desconto, TipoDesconto, PessoaDto);
        }
    }

    /// <summary>
    /// Criar returns an instance with every property at its default, so ToString gives null until a
    /// Com method runs. Those methods change this instance but return a plain ConvenioLocal copy.
    /// </summary>
    public class ConvenioLocalPadrao : ConvenioLocal
    {
        public static ConvenioLocalPadrao Criar()
        {
            return new ConvenioLocalPadrao();
        }

        public override string ToString()
        {
            return Nome;
        }
    }
}
