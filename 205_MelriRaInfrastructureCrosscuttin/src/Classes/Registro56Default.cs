/*
 * Produces the Sintegra record 56 line, which carries item-level data for a document identified by
 * model, series and number. Values come from the setters or from the copy constructor. Layout
 * writes them in a fixed order with fixed widths, checks only Cnpjcpf as it reads it, and closes
 * the line with a 39-wide empty alphanumeric field as filler.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro56Default : Registro, IRegistro56
    {
        public Registro56Default()
        {
        }

        /// <summary>
        /// Copies every interface property through the source's getters, so a source of this same
        /// type logs its own Cnpjcpf error while being copied.
        /// </summary>
        public Registro56Default(IRegistro56 registro56)
        {
            Cnpjcpf = registro56.Cnpjcpf;
            Modelo = registro56.Modelo;
            Serie = registro56.Serie;
            Numero = registro56.Numero;
            Cfop = registro56.Cfop;
            Cst = registro56.Cst;
            NumeroDoItem = registro56.NumeroDoItem;
            CodigoDoProdutoOuServico = registro56.CodigoDoProdutoOuServico;
            TipoDeOperacao = registro56.TipoDeOperacao;
            CnpjDaConcessionaria = registro56.CnpjDaConcessionaria;
            AliquotaDoIpi = registro56.AliquotaDoIpi;
            Chassi = registro56.Chassi;
        }

        public override string REG => "56";

        private string _cnpjcpf;
        public string Cnpjcpf
        {
            get
            {
                // Each failing read calls Erros.Add again. The invalid value is still returned and
                // written into the 14-wide numeric column.
                if (!_cnpjcpf.ValidarCpfCnpj())
                    Erros.Add("Campo CGC/MF inválido.");
                return _cnpjcpf;
            }
            set { _cnpjcpf = value; }
        }

        public string Modelo { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public int Cfop { get; set; }
        public int Cst { get; set; }
        public int NumeroDoItem { get; set; }
        public string CodigoDoProdutoOuServico { get; set; }
        /// <summary>
        /// Layout writes this as its underlying integer in a one-position field, so only values 0
        /// to 9 fit.
        /// </summary>
        public TipoDeOperacao TipoDeOperacao { get; set; }
        /// <summary>
        /// Unlike Cnpjcpf, this CNPJ has no getter check and reaches the 14-wide numeric field
        /// exactly as given.
        /// </summary>
        public string CnpjDaConcessionaria { get; set; }
        public decimal AliquotaDoIpi { get; set; }
        public string Chassi { get; set; }

        /// <summary>
        /// The int fields Numero, Cfop, Cst and NumeroDoItem use the overload without the trailing
        /// flag, with widths 6, 4, 3 and 3. AliquotaDoIpi is given width 4 with 2 decimals.
        /// </summary>
        public override string Layout()
        {
            return string.Empty +
                   Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(Cnpjcpf, 14, true) +
                   Formatos.FormatarNumericoSintegra(Modelo, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Serie, 3, true) +
                   Formatos.FormatarNumericoSintegra(Numero, 6) +
                   Formatos.FormatarNumericoSintegra(Cfop, 4) +
                   Formatos.FormatarNumericoSintegra(Cst, 3) +
                   Formatos.FormatarNumericoSintegra(NumeroDoItem, 3) +
                   Formatos.FormatarAlfanumericoSintegra(CodigoDoProdutoOuServico, 14, true) +
                   Formatos.FormatarNumericoSintegra((int)TipoDeOperacao, 1) +
                   Formatos.FormatarNumericoSintegra(CnpjDaConcessionaria, 14, true) +
                   Formatos.FormatarNumericoSintegra(AliquotaDoIpi, 4, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Chassi, 17, true) +
                   Formatos.FormatarAlfanumericoSintegra(string.Empty, 39, true);
        }
    }
}
