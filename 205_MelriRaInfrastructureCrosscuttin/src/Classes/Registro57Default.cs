/*
 * Produces the Sintegra record 57 line, which ties a document item to a product batch number. The
 * copy constructor or the setters fill the fields. Layout concatenates them at fixed widths,
 * ending with a 41-wide empty filler. The only check, on Cnpj, runs while Layout reads it and
 * reports through the inherited Erros collection.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro57Default : Registro, IRegistro57
    {
        public Registro57Default()
        {
        }

        /// <summary>
        /// Copying reads the source's getters, so a Registro57Default source runs its own Cnpj
        /// check here.
        /// </summary>
        public Registro57Default(IRegistro57 registro57)
        {
            Cnpj = registro57.Cnpj;
            InscricaoEstadual = registro57.InscricaoEstadual;
            Modelo = registro57.Modelo;
            Serie = registro57.Serie;
            Numero = registro57.Numero;
            Cfop = registro57.Cfop;
            Cst = registro57.Cst;
            NumeroDoItem = registro57.NumeroDoItem;
            CodigoDoProduto = registro57.CodigoDoProduto;
            NumeroDoLoteDoProduto = registro57.NumeroDoLoteDoProduto;
        }
        public override string REG => "57";

        private string _cnpj;
        public string Cnpj
        {
            get
            {
                // Every read re-runs the check, and each failure adds another message. The value
                // is returned regardless.
                if (!_cnpj.ValidarCpfCnpj())
                    Erros.Add("Campo CGC/MF inválido.");
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        /// <summary>
        /// This field has no check and no ISENTO fallback, unlike record 55, so a blank value goes
        /// straight to the 14-wide alphanumeric formatter.
        /// </summary>
        public string InscricaoEstadual { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public int Cfop { get; set; }
        public int Cst { get; set; }
        public int NumeroDoItem { get; set; }
        public string CodigoDoProduto { get; set; }
        public string NumeroDoLoteDoProduto { get; set; }

        /// <summary>
        /// Matches record 56 column for column up to the product code. After that, operation type,
        /// dealer CNPJ, IPI rate and chassis are replaced by a 20-wide batch number and a 41-wide
        /// filler.
        /// </summary>
        public override string Layout()
        {
            return string.Empty +
                   Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(Cnpj, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(InscricaoEstadual, 14, true) +
                   Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Serie, 3, true) +
                   Formatos.FormatarNumericoSintegra(Numero, 6) +
                   Formatos.FormatarNumericoSintegra(Cfop, 4) +
                   Formatos.FormatarNumericoSintegra(Cst, 3) +
                   Formatos.FormatarNumericoSintegra(NumeroDoItem, 3) +
                   Formatos.FormatarAlfanumericoSintegra(CodigoDoProduto, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(NumeroDoLoteDoProduto, 20, true) +
                   Formatos.FormatarAlfanumericoSintegra(string.Empty, 41, true);
        }
    }
}
