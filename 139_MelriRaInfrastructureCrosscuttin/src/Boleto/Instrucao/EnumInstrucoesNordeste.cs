using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// The bank codes keep leading zeros in source, but C# has no octal literals, so 08 is simply
    /// eight. As the notes below state, these instructions are printed for the payer and never
    /// change the discount or fine.
    /// </summary>
    public enum EnumInstrucoesNordeste
    {
        //PÁGINA 35
        //Campo não validado pela SR.

        //PÁGINA 36
        //Enquanto o título encontra-se vencido, eventualmente podem ser informadas
        //instruções para o Banco. Para se assinalar uma instrução, deve-se selecionar o
        //código referente à cada instrução. Cada instrução assinalada deverá ter o
        //conteúdo impresso no campo ‘Instruções ao Sacado’, no local especificado no layout
        //abaixo. Tais instruções nunca afetam o desconto ou multa.

        //PÁGINA 37
        [DescricaoAttribute("Acatar instruções contidas no título.")]
        AcatarInstrucoesContidasNoTitulo = 05, //“05” “Acatar instrues contidas no ttulo
        [DescricaoAttribute("Não cobrar encargos moratórios.")]
        NaoCobrarEncargosMoratorios = 08,//“08” “Não receber encargos moratórios
        [DescricaoAttribute("Não receber após vencimento.")]
        NaoReceberAposVencimento = 12,//“12” “Não receber após vencimento
        /// <summary>
        /// 15 means a percentage fine in EnumInstrucoesHsbc, so the meaning depends on the enum,
        /// not on the number.
        /// </summary>
        [DescricaoAttribute("Após vencimento, cobrar comissão de permanência do BANCO DO NORDESTE.")]
        AposVencimentoCobrarComissaoDePermanenciaDoBancoDoNordeste = 15,//“15” “Após vencimento, cobrar comissão de permanência do Banco do Nordeste
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,        
    }
}
