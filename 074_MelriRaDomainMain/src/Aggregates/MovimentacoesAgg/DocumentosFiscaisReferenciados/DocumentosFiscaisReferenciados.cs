/*
 * Models a fiscal invoice that another document references: issuing state, emission date, CNPJ,
 * series and number, with the model fixed to a new NotaFiscal. The rural-producer subclass adds
 * CPF, Ie, a CT-e access key and a Funrural percentage. Its values can only be assigned through
 * protected setters. InformacaoRelatorioToText joins all the base fields into one report line.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados
{
    public class NotaFiscalProdutorRuralReferenciada : NotaFiscalReferenciada
    {
        /// <summary>
        /// Chains to the parameterless base constructor, so every inherited field stays at its
        /// default. DataEmissao is then DateTime.MinValue, and AnoMes gives "0101".
        /// </summary>
        public NotaFiscalProdutorRuralReferenciada() : base()
        {
        }

        public virtual string Cpf { get; protected set; }

        public virtual string Ie { get; protected set; }

        public virtual string ChaveAcessoCte { get; protected set; }

        public virtual decimal PercentualFunrural { get; protected set; }
    }

    public class NotaFiscalReferenciada : IDocumentoFiscalReferenciado
    {
        public NotaFiscalReferenciada()
        {
        }

        public NotaFiscalReferenciada(UF uf, DateTime dataEmissao, string cnpj, string serie, string numero)
        {
            Uf = uf;
            DataEmissao = dataEmissao;
            Cnpj = cnpj;
            Serie = serie;
            Numero = numero;
        }

        public virtual UF Uf { get; protected set; }

        public virtual DateTime DataEmissao { get; protected set; }

        /// <summary>
        /// Recomputed on each read from DataEmissao as a two-digit year followed by a two-digit
        /// month.
        /// </summary>
        public virtual string AnoMes { get { return DataEmissao.ToString("yyMM"); } }

        public virtual string Cnpj { get; protected set; }

        /// <summary>
        /// The initializer runs for both constructors, so neither one leaves Modelo null.
        /// </summary>
        public virtual ModeloDocumentoFiscal Modelo { get; protected set; } = new NotaFiscal();

        public virtual string Serie { get; protected set; }

        public virtual string Numero { get; protected set; }

        public virtual string InformacaoRelatorioToText
        {
            get
            {
                // The null-conditional access on Modelo and Uf leaves an empty spot in the text
                // instead of throwing. DataEmissao is formatted with the current culture's default
                // pattern.
                return string.Format("Número: {0} Série: {1} Modelo: {2} CNPJ: {3} Ano/Mês: {4} Emissão: {5} UF: {6}",
                    Numero,
                    Serie,
                    Modelo?.Codigo,
                    Cnpj,
                    AnoMes,
                    DataEmissao,
                    Uf?.Sigla);
            }
        }
    }
}
