/*
 * Models one 1601 record, holding two participant codes and three totals, with no children and no
 * explicit constructor. The two codes are required text and are checked on read for null or
 * whitespace. The three totals fail only when negative. As in the sibling records, each getter
 * adds its message to the inherited Erros whenever it is read, and Layout reads every property in
 * order to produce one delimited line trimmed at both ends.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1601Default :Registro, IRegistro1601
    {
        /// <summary>
        /// Backing fields keep whatever was assigned, and all checks wait for the getters.
        /// </summary>
        private string _codPartIp;
        private string _codPartIt;
        private decimal _totVs;
        private decimal _totIss;
        private decimal _totOutros;



        #region Propriedades

        #region REG
        public override Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => RegistrosSped.Registro1601;

        #endregion
        #region COD_PART_IP
        public virtual string COD_PART_IP

        {
            set
            {
                _codPartIp = value;
            }

            get
            {
                // Whitespace-only codes are treated as missing, just like null or empty ones.
                // COD_PART_IT follows the same rule.
                if (string.IsNullOrWhiteSpace(_codPartIp))
                {
                    this.Erros.Add("Campo Código do participante não foi informado.");
                }

                return _codPartIp;
            
            }

        }
        #endregion
        #region COD_PART_IT
        public virtual string COD_PART_IT
        {
            set
            {
                _codPartIt = value;
            }

            get
            {
                if (string.IsNullOrWhiteSpace(_codPartIt))
                {
                    this.Erros.Add("Campo Código do participante não foi informado.");
                }

                return _codPartIt;

            }



        }
        #endregion
        #region TOT_VS
        public virtual decimal TOT_VS
        {
            set
            {
                _totVs = value;
            }

            get
            {
                // A total of 0 passes, and only values below zero add a message. TOT_ISS and
                // TOT_OUTROS follow the same rule.
                if (_totVs < 0)
                {
                    this.Erros.Add("Campo Valor total das operações realizadas no período referente a Cartão de Crédito inválido.");
                
                }

                return _totVs;


            }


        }

        #endregion
        #region TOT_ISS
        public virtual decimal TOT_ISS
        {
            set
            {
                _totIss = value;
            }

            get
            {
                if (_totIss < 0)
                {
                    this.Erros.Add("Campo Valor total das operações realizadas no período referente a Cartão de Débito inválido.");

                }

                return _totIss;


            }


        }

        #endregion
        #region TOT_OUTROS
        public virtual decimal TOT_OUTROS
        {
            set
            {
                _totOutros = value;
            }

            get
            {
                if (_totOutros < 0)
                {
                    this.Erros.Add("Campo Valor total das operações realizadas no período referente a Cartão de Débito inválido.");

                }

                return _totOutros;


            }


        }

        #endregion
        #endregion
        #region Metodos
        public override string Layout()
        {
            // Both codes are passed with 60 and true, and the three totals with (0, 2). The order
            // here sets the order of the fields in the output line, ending with the delimiter.
            string conteudo = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_PART_IP, 60, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_PART_IT, 60, true) +
                Formatos.FormatarNumericoSpedFiscal(TOT_VS, 0, 2) +
                Formatos.FormatarNumericoSpedFiscal(TOT_ISS, 0, 2) +
                Formatos.FormatarNumericoSpedFiscal(TOT_OUTROS, 0, 2) +
                Formatos.Delimitador;

            // Trim touches only the two ends of the line, not the field content inside it.
            return conteudo.Trim();
        }
        #endregion


    }
   
}
