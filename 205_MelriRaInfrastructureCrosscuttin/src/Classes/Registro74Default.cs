/*
 * Builds the type 74 inventory line of a Sintegra file: one product, its quantity and value on the
 * inventory date, and who holds or owns it. Data enters through setters or the copying constructor
 * and is read back by Layout into fixed-width fields. The possession code governs the owner
 * fields. When the goods belong to the informant and are in its possession, the CNPJ getter yields
 * "0" and the inscricao getter an empty string, without any check. The inventory date getter, and
 * the CNPJ getter in other cases, append messages to the inherited Erros list.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro74Default : Registro, IRegistro74
    {
        public Registro74Default()
            : base()
        {
        }

        /// <summary>
        /// The order of assignment here does not matter for the owner fields. Their getters read
        /// _codigoDePosseDasMercadoriasInventariadas when called, not when set.
        /// </summary>
        public Registro74Default(IRegistro74 registro74) :
            base()
        {
            DataDoInventario = registro74.DataDoInventario;
            CnpjDoPossuidorProprietario = registro74.CnpjDoPossuidorProprietario;
            InscricaoEstadualDoPossuidorProprietario = registro74.InscricaoEstadualDoPossuidorProprietario;
            CodigoDePosseDasMercadoriasInventariadas = registro74.CodigoDePosseDasMercadoriasInventariadas;
            CodigoDoProduto = registro74.CodigoDoProduto;
            Quantidade = registro74.Quantidade;
            ValorDoProduto = registro74.ValorDoProduto;
            UfDoPossuidorProprietario = registro74.UfDoPossuidorProprietario;
        }

        #region Propriedades

        /// <summary>
        /// Record type code, written as the first field of the line.
        /// </summary>
        public override string REG
        {
            get
            {
                return "74";
            }
        }

        private DateTime _dataDoInventario;
        public DateTime DataDoInventario
        {
            get
            {
                // An unassigned DateTime equals DateTime.MinValue and is flagged. The value is
                // still returned and formatted.
                if (_dataDoInventario.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data do inventário não foi informado.");
                }

                return _dataDoInventario;
            }
            set
            {
                _dataDoInventario = value;
            }
        }

        public string CodigoDoProduto { get; set; }

        public Decimal Quantidade { get; set; }

        public Decimal ValorDoProduto { get; set; }

        private IndicadorDePropriedade _codigoDePosseDasMercadoriasInventariadas;
        /// <summary>
        /// Plain stored value. The CNPJ and inscricao getters below test its backing field
        /// directly.
        /// </summary>
        public IndicadorDePropriedade CodigoDePosseDasMercadoriasInventariadas
        {
            get
            {
                return _codigoDePosseDasMercadoriasInventariadas;
            }
            set
            {
                _codigoDePosseDasMercadoriasInventariadas = value;
            }
        }

        private string _cnpjDoPossuidorProprietario;
        public string CnpjDoPossuidorProprietario
        {
            // Example: with the possession code MercadoriasDePropriedadeDoInformanteEEmSeuPoder
            // and a stored CNPJ, the getter still returns "0", and the stored value is never
            // written. With any other code and a blank CNPJ, it also returns "0" without a
            // message. Only a non-blank value with another code reaches the validator.
            get
            {
                if(_codigoDePosseDasMercadoriasInventariadas == IndicadorDePropriedade.MercadoriasDePropriedadeDoInformanteEEmSeuPoder ||
                   string.IsNullOrWhiteSpace( _cnpjDoPossuidorProprietario ) )
                {
                    return "0";
                }

                if(!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjDoPossuidorProprietario))
                {
                    Erros.Add("Campo CNPJ inválido.");
                }

                return _cnpjDoPossuidorProprietario;
            }
            set
            {
                _cnpjDoPossuidorProprietario = value;
            }
        }

        private string _inscricaoEstadualDoPossuidorProprietario;
        public string InscricaoEstadualDoPossuidorProprietario
        {
            // Mirrors the CNPJ rule but returns an empty string, so the formatter receives empty
            // text when the owner data does not apply or is blank.
            get
            {
                if(_codigoDePosseDasMercadoriasInventariadas == IndicadorDePropriedade.MercadoriasDePropriedadeDoInformanteEEmSeuPoder ||
                   string.IsNullOrWhiteSpace( _inscricaoEstadualDoPossuidorProprietario ) )
                {
                    return string.Empty;
                }

                if (!String.IsNullOrWhiteSpace(_inscricaoEstadualDoPossuidorProprietario))
                {
                    return _inscricaoEstadualDoPossuidorProprietario;
                }

                return "ISENTO";
            }
            set
            {
                _inscricaoEstadualDoPossuidorProprietario = value;
            }
        }

        public string UfDoPossuidorProprietario { get; set; }

        #endregion

        /// <summary>
        /// CodigoDoProduto passes through HelperString.CopiarTextoDaDireitaParaEsquerda with 14
        /// before the 14-position field. The quantity uses 3 decimal places, against 2 for the
        /// value. The possession code is written as its enum number in one position. The line ends
        /// with String.Empty formatted to 45 positions.
        /// </summary>
        public override string Layout()
        {
            return String.Empty +

                    Formatos.FormatarNumericoSintegra( REG, 2, true ) +

                    Formatos.FormatarDataSintegra( DataDoInventario ) +

                    Formatos.FormatarAlfanumericoSintegra( HelperString.CopiarTextoDaDireitaParaEsquerda( CodigoDoProduto, 14 ), 14 ) +

                    Formatos.FormatarNumericoSintegra( Quantidade, 13, 3, true ) +

                    Formatos.FormatarNumericoSintegra( ValorDoProduto, 13, 2, true ) +

                    Formatos.FormatarNumericoSintegra( (Int32) CodigoDePosseDasMercadoriasInventariadas, 1 ) +

                    Formatos.FormatarNumericoSintegra( CnpjDoPossuidorProprietario, 14, true ) +

                    Formatos.FormatarAlfanumericoSintegra( InscricaoEstadualDoPossuidorProprietario, 14, true ) +

                    Formatos.FormatarAlfanumericoSintegra( UfDoPossuidorProprietario, 2, true ) +

                    Formatos.FormatarAlfanumericoSintegra( string.Empty, 45, true );
        }
    }
}
