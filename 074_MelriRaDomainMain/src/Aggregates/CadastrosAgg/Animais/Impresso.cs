/*
 * Holds the data for a printed animal document: a transit-certificate flag, antirabies vaccine
 * details (laboratory, trade name, lot, application and validity dates), internal and external
 * antiparasitic details, free text and a generic title/content pair. The class stores values and
 * runs no logic or checks. The empty constructor leaves every string null, every date at
 * DateTime.MinValue and the flag false. The full constructor copies each argument into its
 * matching property, but Veterinario is left null and only its setter can fill it.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class Impresso
    {
        #region Propriedades

        public virtual System.DateTime DataInclusao { get; set; }

        public virtual bool AtestadoTransito { get; set; }

        /// <summary>
        /// Veterinario holds a Pessoa object, while VeterinarioReferencia below is plain text; the
        /// two are never kept in step here, so either can be set without the other.
        /// </summary>
        public virtual Pessoa Veterinario { get; set; }

        public virtual string VeterinarioReferencia { get; set; }

        public virtual string LaboratorioAntirabica { get; set; }

        public virtual string NomeComercialAntirabica { get; set; }

        public virtual string LoteAntirabica { get; set; }

        /// <summary>
        /// Application and validity dates are not compared, so a validity date earlier than the
        /// application date is stored as given.
        /// </summary>
        public virtual System.DateTime DataAplicacaoAntirabica { get; set; }

        public virtual System.DateTime DataValidadeAntirabica { get; set; }


        public virtual string LaboratorioInternoAntiparasitario { get; set; }

        public virtual string NomeComercialInternoAntiparasitario { get; set; }

        public virtual string PrincipioAtivoInternoAntiparasitario { get; set; }

        public virtual System.DateTime DataAplicacaoInternoAntiparasitario { get; set; }


        public virtual string LaboratorioExternoAntiparasitario { get; set; }

        public virtual string NomeComercialExternoAntiparasitario { get; set; }

        public virtual string PrincipioAtivoExternoAntiparasitario { get; set; }

        public virtual System.DateTime DataAplicacaoExternoAntiparasitario { get; set; }

        public virtual string InformacoesAdicionais { get; set; }

        /// <summary>
        /// AtestoAnimalVacinado and Revacinar are strings, so any revaccination value is kept as
        /// raw text with no date parsing or range check.
        /// </summary>
        public virtual string AtestoAnimalVacinado { get; set; }

        public virtual string Revacinar { get; set; }


        /// <summary>
        /// The generic title and content stand apart from the vaccine and antiparasitic fields, and
        /// setting them clears or changes none of those.
        /// </summary>
        public virtual string TituloImpressoGenerico { get; set; }
        public virtual string ConteudoImpressoGenerico { get; set; }



        #endregion

        #region Construtores

        /// <summary>
        /// With this constructor a date property that is never assigned reads as DateTime.MinValue
        /// rather than as a missing value.
        /// </summary>
        public Impresso()
        {
        }

        /// <summary>
        /// Arguments are positional and many share a type, so swapping two strings or two DateTime
        /// values compiles and silently stores them in the wrong properties.
        /// </summary>
        public Impresso(System.DateTime dataInclusao, bool atestadoTransito, string veterinarioReferencia, string laboratorioAntirabica, string nomeComercialAntirabica, string loteAntirabica,
            System.DateTime dataAplicacaoAntirabica, System.DateTime dataValidadeAntirabica, string laboratorioInternoAntiparasitario, string nomeComercialInternoAntiparasitario,
            string principioAtivoInternoAntiparasitario, System.DateTime dataAplicacaoInternoAntiparasitario, string laboratorioExternoAntiparasitario,
            string nomeComercialExternoAntiparasitario, string principioAtivoExternoAntiparasitario, System.DateTime dataAplicacaoExternoAntiparasitario, string informacoesAdicionais,
            string atestoAnimalVacinado, string revacinar, string tituloImpressoGenerico, string conteudoImpressoGenerico)
        {
            DataInclusao = dataInclusao;
            AtestadoTransito = atestadoTransito;
            VeterinarioReferencia = veterinarioReferencia;
            LaboratorioAntirabica = laboratorioAntirabica;
            NomeComercialAntirabica = nomeComercialAntirabica;
            LoteAntirabica = loteAntirabica;
            DataAplicacaoAntirabica = dataAplicacaoAntirabica;
            DataValidadeAntirabica = dataValidadeAntirabica;
            LaboratorioInternoAntiparasitario = laboratorioInternoAntiparasitario;
            NomeComercialInternoAntiparasitario = nomeComercialInternoAntiparasitario;
            PrincipioAtivoInternoAntiparasitario = principioAtivoInternoAntiparasitario;
            DataAplicacaoInternoAntiparasitario = dataAplicacaoInternoAntiparasitario;
            LaboratorioExternoAntiparasitario = laboratorioExternoAntiparasitario;
            NomeComercialExternoAntiparasitario = nomeComercialExternoAntiparasitario;
            PrincipioAtivoExternoAntiparasitario = principioAtivoExternoAntiparasitario;
            DataAplicacaoExternoAntiparasitario = dataAplicacaoExternoAntiparasitario;
            InformacoesAdicionais = informacoesAdicionais;
            AtestoAnimalVacinado = atestoAnimalVacinado;
            Revacinar = revacinar;
            TituloImpressoGenerico = tituloImpressoGenerico;
            ConteudoImpressoGenerico = conteudoImpressoGenerico;
        }
        #endregion
    }
}
