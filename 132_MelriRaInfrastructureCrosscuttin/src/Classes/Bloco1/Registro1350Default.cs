/*
 * Models one 1350 record describing a fuel pump by serial, manufacturer, model and measurement
 * type. It owns two child lists, one of 1360 and one of 1370 records. The three text fields are
 * required: each getter adds a "não foi informado" message to Erros when the value is null, empty
 * or whitespace. Layout writes only the pump's own line, and Contador adds the counts of both
 * child lists to the base count.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1350Default : Registro, IRegistro1350
    {
        #region Atributos
        private string _serie;
        private string _fabricante;
        private string _modelo;
        #endregion

        #region Construtor
        public Registro1350Default()
        {
            // Both lists start empty so the Adicionar methods work immediately. If either list is
            // set to null through its setter, Contador still handles it.
            Registro1360 = new List<IRegistro1360>();
            Registro1370 = new List<IRegistro1370>();
        }
        #endregion

        #region Propriedades

        #region REG
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => RegistrosSped.Registro1350;

        #endregion

        #region SERIE
        public virtual string SERIE
        {
            set { _serie = value; }
            get
            {
                // IsNullOrWhiteSpace makes a value like "   " count as missing, just as null does.
                // The value is returned either way, and FABRICANTE and MODELO behave the same.
                if (string.IsNullOrWhiteSpace(_serie))
                {
                    this.Erros.Add("Campo Série não foi informado.");
                }

                return _serie;
            }
        }
        #endregion

        #region FABRICANTE
        public virtual string FABRICANTE
        {
            set { _fabricante = value; }
            get
            {
                if (string.IsNullOrWhiteSpace(_fabricante))
                {
                    this.Erros.Add("Campo Nome do fabricante da bomba não foi informado.");
                }

                return _fabricante;
            }
        }
        #endregion

        #region MODELO
        public virtual string MODELO
        {
            set { _modelo = value; }
            get
            {
                if (string.IsNullOrWhiteSpace(_modelo))
                {
                    this.Erros.Add("Campo Modelo da bomba não foi informado.");
                }

                return _modelo;
            }
        }
        #endregion

        #region TIPO_MEDICAO
        /// <summary>
        /// The enum has no check. Layout writes its underlying integer, so a value cast from an
        /// undefined number is written as that number.
        /// </summary>
        public virtual TipoMedicao TIPO_MEDICAO { get; set; }
        #endregion

        #region Registro1360
        public virtual List<IRegistro1360> Registro1360 { get; set; }
        /// <summary>
        /// A created child is not attached until it is passed to AdicionarRegistro1360. The same
        /// holds for CriarRegistro1370 and its list.
        /// </summary>
        public virtual IRegistro1360 CriarRegistro1360()
        {
            return new Registro1360Default( );
        }
        public virtual void AdicionarRegistro1360(IRegistro1360 registro1360)
        {
            Registro1360.Add(registro1360);
        }
        #endregion

        #region Registro1370
        public virtual List<IRegistro1370> Registro1370 { get; set; }
        public virtual IRegistro1370 CriarRegistro1370()
        {
            return new Registro1370Default();
        }
        public virtual void AdicionarRegistro1370(IRegistro1370 registro1370)
        {
            Registro1370.Add(registro1370);
        }
        #endregion

        #endregion
        
        #region Metodos
        public override string Layout()
        {
            // SERIE and MODELO are passed with 0 and FABRICANTE with 60, all with true.
            // TIPO_MEDICAO is cast to int and passed with 1.
            string conteudo = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(SERIE, 0, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(FABRICANTE, 60, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(MODELO, 0, true) +
                Formatos.FormatarAlfanumericoSpedFiscal((int)TIPO_MEDICAO, 1) +
                Formatos.Delimitador;

            return conteudo.Trim();
        }
        #endregion

        #region Contadores
        public override int Contador
        {
            // Example: a base of 1, three 1360 children each reporting 1, and two 1370 children
            // each reporting 1 give 6. A null list contributes 0.
            get { return base.Contador + (Registro1360?.Sum(r=>r.Contador) ?? 0) + (Registro1370?.Sum(r => r.Contador) ?? 0); }
        }
        #endregion
    }
}
