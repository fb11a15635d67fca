/*
 * Builds the optional type-68 vehicle complement line: operation type, buyer CNPJ, buyer UF and
 * the end of the chassis, all kept as strings. A record is created through Criar and filled by
 * chained Com* calls. Each Com* call updates the current object and returns a new copy made by
 * Build. ObterLinha then renders the fixed-width text.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
    /// para itens do tipo veículo
    /// </summary>
    public class Registro68 : IRegistro
    {
        private Registro68()
        {

        }
        /// <summary>
        /// Only Build calls this; the four strings are stored exactly as given, including null.
        /// </summary>
        private Registro68(string tipooperacao, string cnpj, string uf, string chassiveiculo)
        {
            TipoOperacao = tipooperacao;
            Cnpj = cnpj;
            Uf = uf;
            ChassiVeiculo = chassiveiculo;
        }
        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “68”.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "68";
            }
        }

        /// <summary>
        /// Caracter 02 : Tipo de operação : 1-Venda concessionária;
        /// </summary>
        public string TipoOperacao { get; protected set; }

        /// <summary>
        /// Caracter 03-016 : CNPJ do adquirente
        /// </summary>
        public string Cnpj { get; protected set; }

        /// <summary>
        /// Caracter 017-018 : UF do adquirente
        /// </summary>
        public string Uf { get; protected set; }

        /// <summary>
        /// Caracter 019-048 : Fim do chassi
        /// </summary>
        public string ChassiVeiculo { get; protected set; }

        public static Registro68 Criar()
        {
            return new Registro68();
        }

        protected Registro68 Build()
        {
            // Copies all four values; a field added later must be passed here too, or the next
            // Com* call would drop it.
            return new Registro68(TipoOperacao, Cnpj, Uf, ChassiVeiculo);
        }

        public Registro68 ComTipoOperacao(string tipooperacao)
        {
            TipoOperacao = tipooperacao;
            return Build();
        }
        public Registro68 ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return Build();
        }
        public Registro68 ComUf(string uf)
        {
            Uf = uf;
            return Build();
        }
        public Registro68 ComChassiVeiculo(string chassiveiculo)
        {
            ChassiVeiculo = chassiveiculo;
            return Build();
        }

        public string ObterLinha()
        {
            // The widths 1, 14, 2 and 30 match the documented ranges 02, 03-016, 017-018 and
            // 019-048. A 207-character blank field follows the chassis.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarAlfanumerico(TipoOperacao, 1, true, ' ')
                 + Formatos.FormatarAlfanumerico(Cnpj, 14, true, ' ')
                 + Formatos.FormatarAlfanumerico(Uf, 2, true, ' ')
                 + Formatos.FormatarAlfanumerico(ChassiVeiculo, 30, true, ' ')
                 + Formatos.FormatarAlfanumerico("", 207)
                 );
        }
    }
}
