/*
 * Builds the fixed-width text line for a Sintegra type 88 record with the EAN subtype, describing
 * a product and its barcode. Setting CodigoDeBarras also sets VersaoDoCodigoEan, so the version
 * column always follows the barcode assigned last. Layout writes these fields in fixed order and
 * ends with a 32-position blank filler.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro88EanDefault : Registro, IRegistro88Ean
    {
        private string _codigoDeBarras;

        public override string REG
        {
            get { return "88"; }
        }

        public string SubTipo
        {
            get { return "EAN"; }
        }

        public string CodigoDoProdutoOuServico { get; set; }
        public string Descricao { get; set; }
        public string UnidadeDeMedidaDeComercializacao { get; set; }

        public string CodigoDeBarras
        {
            get { return _codigoDeBarras; }
            // Requires a non-null value, since its Length is read immediately. The version is the
            // barcode length as two digits: a 13-character code gives 13, and an 8-character code
            // gives 08. Until a barcode is set, the version is null.
            set
            {
                _codigoDeBarras = value;
                VersaoDoCodigoEan = _codigoDeBarras.Length.ToString("00");
            }
        }

        public string VersaoDoCodigoEan { get; protected set; }
        
        public override string Layout()
        {
            return string.Empty + Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(SubTipo, 3, true) +
                   Formatos.FormatarNumericoSintegra(VersaoDoCodigoEan, 2, true) +
                   Formatos.FormatarNumericoSintegra(CodigoDoProdutoOuServico, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(Descricao, 53, true) +
                   Formatos.FormatarAlfanumericoSintegra(UnidadeDeMedidaDeComercializacao, 6, true) +
                   Formatos.FormatarAlfanumericoSintegra(CodigoDeBarras, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(String.Empty, 32, true);
        }

        public Registro88EanDefault()
        {

        }
    }
}
