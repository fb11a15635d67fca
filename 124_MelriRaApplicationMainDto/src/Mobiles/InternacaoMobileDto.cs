/*
 * Carries one hospitalisation record for the mobile side: the animal, its situation, risk,
 * complaint and diagnosis, the admission and expected discharge dates, discharge and death
 * details, and the generated DAV/OS number. Strings start empty and dates start at
 * DateTime.MinValue. The discharge and death members start as AltaDtoNull and ObitoDtoNull
 * instances rather than null, so reading their members is safe until a caller assigns null.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class InternacaoMobileDto : EntityMobileDto
    {
        #region Campos
        private string animalReferencia = string.Empty;
        private string animalNome = string.Empty;
        private string situacao = string.Empty;
        private string risco = string.Empty;
        private string queixa = string.Empty;
        private string diagnostico = string.Empty;
        /// <summary>
        /// AltaDtoNull is assignable to AltaDto, so the field starts with a non-null object that
        /// callers can use without a null check.
        /// </summary>
        private AltaDto alta = new AltaDtoNull();
        private ObitoDto obito = new ObitoDtoNull();
        #endregion
        #region Propriedades
        public string AnimalReferencia
        {
            get => animalReferencia;
            set => animalReferencia = value;
        }

        public string AnimalNome
        {
            get => animalNome;
            set => animalNome = value;
        }

        public string Situacao
        {
            get => situacao;
            set => situacao = value;
        }
        /// <summary>
        /// These dates are not nullable. An unset date reads as DateTime.MinValue, so code checking
        /// for "no date" has to compare against that value.
        /// </summary>
        public DateTime PrevisaoAlta { set; get; } = DateTime.MinValue;

        public DateTime DataInternacao { set; get; } = DateTime.MinValue;

        public string Risco
        {
            get => risco;
            set => risco = value;
        }

        public string Queixa
        {
            get => queixa;
            set => queixa = value;
        }

        public string Diagnostico
        {
            get => diagnostico;
            set => diagnostico = value;
        }

        public virtual AltaDto Alta
        {
            get => alta;
            set => alta = value;
        }

        public virtual ObitoDto Obito
        {
            get => obito;
            set => obito = value;
        }

        /// <summary>
        /// DavOsGerado is a long with no initializer and stays 0 until assigned.
        /// </summary>
        public virtual long DavOsGerado { set; get; }
        #endregion


    }
}
