/*
 * Holds one product record and turns it into a short multi-line text. BalancaArquivoUranoTop names
 * its file from this record's CodigoInterno. Criar starts an empty instance, the Com methods fill
 * it and return it, and Build copies the values into a separate instance.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Urano;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Urano
{
    public class UranoTop : Registro, IUranoTop
    {
        /// <summary>
        /// Private, so instances start from Criar or come from Build.
        /// </summary>
        private UranoTop() {}

        private UranoTop(string codigoInterno, string descricao, decimal precoVenda, int validade, IntervaloValidade tipoValidade, int codigoInformacaoNutricional, int codigoReceita)
        {
            CodigoInterno = codigoInterno;
            Descricao = descricao;
            PrecoVenda = precoVenda;
            Validade = validade;
            TipoValidade = tipoValidade;
            CodigoInformacaoNutricional = codigoInformacaoNutricional;
            CodigoReceita = codigoReceita;
        }

        public string CodigoInterno { get; protected set; }
        public string Descricao { get; protected set; }
        public decimal PrecoVenda { get; protected set; }
        public int Validade { get; protected set; }
        public IntervaloValidade TipoValidade { get; protected set; }
        public int CodigoInformacaoNutricional { get; protected set; }
        public int CodigoReceita { get; protected set; }
        public override string REG => string.Empty;

        public static UranoTop Criar()
        {
            return new UranoTop();
        }

        public UranoTop ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;

            return this;
        }

        public UranoTop ComDescricao(string descricao)
        {
            Descricao = descricao;

            return this;
        }

        public UranoTop ComPrecoVenda(decimal precoVenda)
        {
            PrecoVenda = precoVenda;

            return this;
        }

        public UranoTop ComValidade(int validade)
        {
            Validade = validade;

            return this;
        }

        public UranoTop ComTipoValidade(IntervaloValidade tipoValidade)
        {
            TipoValidade = tipoValidade;

            return this;
        }

        public UranoTop ComCodigoInformacaoNutricional(int codigoInformacaoNutricional)
        {
            CodigoInformacaoNutricional = codigoInformacaoNutricional;

            return this;
        }

        public UranoTop ComCodigoReceita(int codigoReceita)
        {
            CodigoReceita = codigoReceita;

            return this;
        }

        /// <summary>
        /// Copies all seven values into a new instance, so later Com calls on the builder leave the
        /// built record unchanged.
        /// </summary>
        public UranoTop Build()
        {
            return new UranoTop(CodigoInterno, Descricao, PrecoVenda, Validade, TipoValidade, CodigoInformacaoNutricional, CodigoReceita);
        }

        public override string Layout()
        {
            // Writes five lines joined by Environment.NewLine, with no newline after the last.
            // They are: description cut and right-padded with spaces to 20; "$:" and the price
            // (width 6, 2 decimals, with the extra true flag); "Val:" and Validade at 3 followed
            // by the one-character Descricao of TipoValidade; "Inf:" and the nutrition code at 5;
            // "Rec:" and the recipe code at 5.
            return HelperString.PreencherComCaractereDireita(HelperString.CopiarTexto(Descricao, 20), 20, ' ') + Environment.NewLine
                   + "$:" + ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(PrecoVenda, 6, 2, true) + Environment.NewLine
                   + "Val:" + ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(Validade, 3) + ArquivoBalanca.Functions.Formatos.FormatarAlfanumericoBalanca(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(TipoValidade), 1) + Environment.NewLine
                   + "Inf:" + ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(CodigoInformacaoNutricional, 5) + Environment.NewLine
                   + "Rec:" + ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(CodigoReceita, 5);
        }
    }
}
