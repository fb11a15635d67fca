using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Codes mean something only for this bank. Here 15 is a percentage fine, in
    /// EnumInstrucoesNordeste it is a permanence commission, and in EnumInstrucoesItau it is a
    /// return after 50 days. Placeholders in the descriptions stand for values that change per
    /// slip: %% a percentage, DD a day count, DDMMAA a date.
    /// </summary>
    public enum EnumInstrucoesHsbc
    {
        //Enquanto o título encontra-se vencido, eventualmente podem ser informadas
        //instruções para o Banco.Para se assinalar uma instrução, deve-se selecionar o
        //código referente à cada instrução.Cada instrução assinalada terá o conteúdo
        //impresso no campo ‘Instruções ao sacado’, no local especificado no layout abaixo.
        //Tais instruções nunca afetam o desconto ou multa.
        //Não utilizar códigos com * pois já estão registrados nas operações de entrada como
        //sendo de caráter informativo.
        //PSR- Código de Instruções/ Alegações(predecessora)
        [DescricaoAttribute("Multa de %% por cento após dia DDMMAA.")]
        MultaDePPPorCentoAposDiaDDMMAA = 15, //“15” “LÇ6“Aps DDMMAA multa de %% por cento”
        [DescricaoAttribute("Multa de R$ após DD dias corridos do vencimento.")]
        MultaAposDiasCorridosDoVencimento = 19, //“19” “LÇ8“Aps DD dias corridos do vencimento multa de R$”
        /// <summary>
        /// The seven days are fixed by the code. Unlike 19 and 22, this description has no DD
        /// placeholder.
        /// </summary>
        [DescricaoAttribute("Cobrar juros só após 07 dias do vencimento.")]
        CobrarJurosSoApos7DiasDoVencimento = 20, //“20” “LÇ9“Cobrar juros somente aps 07 dias do vencimento
        [DescricaoAttribute("Multa de R$ após DD dias úteis do vencimento.")]
        MultaAposDiasUteisDoVencimento = 22, //“22” “LÇA“Aps DD dias úteis do vencimento multa de R$”
        [DescricaoAttribute("Não receber após o vencimento.")]
        NaoReceberAposVencimento=23,//“23” “LÇB“No receber aps o vencimento”
        [DescricaoAttribute("Multa de R$ após o vencimento.")]
        MultaDeValorAposVencimento = 24,//“24” “Aps o vencimento multa de R$ xx,xx
        [DescricaoAttribute("Juros só após DDMMAA, cobrar desde o vencimento.")]
        JurosSoAposDataCobrarDesdeOVencimento = 29,//“29” “Cobrar juros somente aps DDMMAA cobrar a partir do vencimento”
        [DescricaoAttribute("Conceder abatimento conforme proposto pelo sacado.")]
        ConcederAbatimentoConformePropostoPeloSacado = 34, //“34” “Conceder abatimento conforme proposto pelo sacado”
        /// <summary>
        /// 36 and 68 fix the percentage in the code, at 10 and 2, while 15, 73 and 74 take it
        /// through %%.
        /// </summary>
        [DescricaoAttribute("Após vencimento multa de 10 por cento.")]
        AposVencimentoMultaDe10PorCento = 36,//“36” “Aps o vencimento multa de 10 por cento” 
        [DescricaoAttribute("Conceder desconto mesmo se pago após o vencimento.")]
        ConcederDescontoMesmoSePagoAposVencimento = 40,//“40” “Conceder desconto mesmo se o pagamento for efetuado aps o vencimento“
        [DescricaoAttribute("Não receber antes do vencimento - instrução do cedente.")]
        NaoReceberAntesDoVencimentoInstrucaoDoCedente = 42, //“42” “No receber antes do vencimento Instruo do Cedente
        /// <summary>
        /// Both rates are fixed. On 100.00 overdue for one month this gives a 20.00 fine plus 1.00
        /// mora.
        /// </summary>
        [DescricaoAttribute("Após vencimento multa de 20% mais mora de 1% ao mês.")]
        AposVencimentoMultaDe20MaisMoraDe1AoMes = 53, //“53” “Aps o vencimento multa de 20% mais mora de 1% ao ms”
        [DescricaoAttribute("Não receber antes do vencimento ou 10 dias após.")]
        NaoReceberAntesDoVencimentoOu10DiasApos = 56, //“56” “No receber antes do vencimento ou aps 10 dias
        [DescricaoAttribute("Abatimento/desconto só com instrução do cedente.")]
        AbatimentoDescontoSoComInstrucaoDoCedente = 65, //“65” “Abatimento e desconto somente com instruo do cedente”
        [DescricaoAttribute("Título sujeito a protesto após o vencimento.")]
        TituloSujeitoAProtestoAposVencimento = 67, //“67” “Para efeitos de cobrana Ttulo sujeito protesto aps o vencimento”
        [DescricaoAttribute("Após o vencimento multa de 2 por cento.")]
        AposVencimentoMultaDe2PorCento = 68,  //“68” “Aps o vencimento multa de 2 por cento” 
        [DescricaoAttribute("Não receber após DD dias corridos do vencimento.")]
        NaoReceberAposDDDiasCorridosDoVencimento = 71, //“71” “No receber aps DD dias corridos do vencimento”
        [DescricaoAttribute("Não receber após DD dias úteis do vencimento.")]
        NaoReceberAposDDDiasUteisDoVencimento = 72, //“72” “No receber aps DD dias teis do vencimento”
        /// <summary>
        /// 73 counts calendar days and 74 counts business days. Apart from that they are the same
        /// instruction, and 71/72 and 75/77 are paired the same way.
        /// </summary>
        [DescricaoAttribute("Multa de %% por cento após DD dias corridos do vencimento.")]
        MultaDePPPorCentoAposDDDiasCorridosDoVencimento = 73, //“73” “Aps DD dias corridos do vencimento multa de %% por cento”
        [DescricaoAttribute("Multa de %% por cento após DD dias úteis do vencimento.")]
        MultaDePPPorCentoAposDDDiasUteisDoVencimento = 74, //“74” “Aps DD dias teis do vencimento multa de %% por cento”
        [DescricaoAttribute("Protestar DD dias corridos após o vencimento se não pago.")]
        ProtestarDDDiasCorridosAposVencimentoSeNaoPago = 75, //“75” “Protestar DD dias corridos aps o vencimento se no pago”
        [DescricaoAttribute("Protestar DD dias úteis após o vencimento se não pago.")]
        ProtestarDDDiasUteisAposVencimentoSeNaoPago = 77, //“77” “Protestar DD dias teis aps o vencimento se no pago” 
        /// <summary>
        /// 997 to 999 are shared by every bank enum here, unlike the two-digit bank codes above.
        /// </summary>
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
