/*
 * Enumerations shared by the service; some carry Description attributes holding short codes.
 */
using System.ComponentModel;

namespace TalriBex.ServiceNordetra.Types
{
	public enum Iat
	{
		[Description("T")]
		Truncamento,
		[Description("A")]
		Arredondamento
	}

	public enum Ippt
	{
		[Description("PP")]
		Proprio,
		[Description("T")]
		Terceiro
	}

    public enum Sexo
    {
        Nenhum
    }

    public enum SituacaoPagarReceber
    {
        Estornados,
        Pendentes,
        Quitados,
        /// <summary>
        /// These names alias Pendentes and Quitados and compare equal to them, so ToString on such
        /// a value may print either name.
        /// </summary>
        AVencerOuVencido = Pendentes,
        Pago = Quitados
    }

	public enum TipoAjusteValor
	{
		Desconto,
		Acrescimo
	}

    public enum TipoCadastroPessoa
    {
        Nenhuma,
        Vendedor,
        Tecnico,
        Fornecedor,
        Cliente,
        AdministradoraCartao,
        /// <summary>
        /// The explicit values match the implicit sequence, because AdministradoraCartao is already
        /// 5.
        /// </summary>
        PessoaFisica = 6,
        PessoaJuridica = 7
    }

    public enum TipoPagarReceber
    {
        Receber,
        Pagar,
    }

    public enum TipoPlanoConta
    {
        Neutra,
        Receita,
        Despesa,
    }
}
