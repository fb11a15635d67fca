/*
 * Describes one pump (serial number, manufacturer, model and measurement kind) as a fixed-width
 * line, and carries its seal records (Registro84) and its nozzle-to-product-and-tank links
 * (Registro85). It follows the same chain as the sibling records: Criar gives a blank instance,
 * and each Com method sets a property and returns a new copy from Build. That copy shares the same
 * child collections. ObterLinha does not write the children.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Arquivo de descrição de coletores.
    /// </summary>
    public class Registro83 : IRegistro
    {
        #region Construtores
        private Registro83()
        { }
        private Registro83(
            string numeroseriebomba,
            string nomefabricante,
            string modelobomba,
            int identificadormedicao,
            IEnumerable<Registro84> registros84,
            IEnumerable<Registro85> registros85)
        {
            this.NumeroSerieBomba = numeroseriebomba;
            this.NomeFabricante = nomefabricante;
            this.ModeloBomba = modelobomba;
            this.IdentificadorMedicao = identificadormedicao;
            this.Registros84 = registros84;
            this.Registros85 = registros85;
        }

        #endregion
        
        #region Propriedades
        public string Tipo { get { return "83"; } }
        public string NumeroSerieBomba { get; protected set; }
        public string NomeFabricante { get; protected set; }
        public string ModeloBomba { get; protected set; }
        /// <summary>
        /// Holds 0 or 1 when set through ComIdentificadorMedicao. Left unset, it stays at 0, which
        /// is the same value Encerrante produces.
        /// </summary>
        public int IdentificadorMedicao { get; protected set; }
        public IEnumerable<Registro84> Registros84 { get; protected set; }
        public IEnumerable<Registro85> Registros85 { get; protected set; }
        #endregion

        #region Métodos
        public static Registro83 Criar()
        {
            return new Registro83();
        }
        protected Registro83 Build()
        {
            return new Registro83(
                this.NumeroSerieBomba,
                this.NomeFabricante,
                this.ModeloBomba,
                this.IdentificadorMedicao,
                this.Registros84,
                this.Registros85);
        }
        public Registro83 ComNumeroSerieBomba(string numeroseriebomba)
        {
            this.NumeroSerieBomba = numeroseriebomba;
            return Build();
        }
        public Registro83 ComNomeFabricante(string nomefabricante)
        {
            this.NomeFabricante = nomefabricante;
            return Build();
        }
        public Registro83 ComModeloBomba(string modelobomba)
        {
            this.ModeloBomba = modelobomba;
            return Build();
        }
        /// <summary>
        /// Maps the enum to a single digit: Encerrante gives 0, and every other TipoMedicao value
        /// gives 1. A new enum member would therefore also yield 1.
        /// </summary>
        public Registro83 ComIdentificadorMedicao(TipoMedicao tipoMedicao)
        {
            this.IdentificadorMedicao = tipoMedicao == TipoMedicao.Encerrante ? 0 : 1;
            return Build();
        }
        public Registro83 ComRegistros84(IEnumerable<Registro84> registros84)
        {
            this.Registros84 = registros84;
            return Build();
        }
        public Registro83 ComRegistros85(IEnumerable<Registro85> registros85)
        {
            this.Registros85 = registros85;
            return Build();
        }

        /// <summary>
        /// The widths are 2 for the type, 30 for the serial number, 60 for the manufacturer, 50 for
        /// the model, 1 for the measurement digit and 113 blanks, for a total of 256.
        /// </summary>
        public string ObterLinha()
        {
            var linha = string.Empty;
            linha += this.Tipo;
            linha += Formatos.FormatarAlfanumerico(this.NumeroSerieBomba, 30);
            linha += Formatos.FormatarAlfanumerico(this.NomeFabricante, 60);
            linha += Formatos.FormatarAlfanumerico(this.ModeloBomba, 50);
            linha += Formatos.FormatarNumerico(this.IdentificadorMedicao, 1);
            linha += Formatos.FormatarAlfanumerico("", 113);
            return linha;
        }

        #endregion

    }
}
