/*
 * Holds a name and a CPF for XML output in the mdfe namespace, starting from an empty instance
 * made by Criar(). Each Com* setter writes the field on the current instance and then returns a
 * fresh copy from Build, so both the caller's object and the returned one carry the value.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "Condutor")]
    public class Condutor
    {
        private Condutor(string xnome, string cpf)
        {
            xNome = xnome;
            Cpf = cpf;
        }

        /// <summary>
        /// Copies both fields into a new instance, so later setters called on the copy leave the
        /// original unchanged.
        /// </summary>
        protected Condutor Build()
        {
            return new Condutor(xNome, Cpf);
        }

        [XmlElement(ElementName = "xNome")]
        public string xNome { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        // Construtor sem parâmetros para o Builder
        private Condutor() { }

        // Método para Criar o Builder da Classe
        public static Condutor Criar()
        {
            return new Condutor();
        }

        #region Métodos da Classe "Raiz" (Root)

        public Condutor ComxNome(string xnome)
        {
            xNome = HelperString.LimparEspacos(xnome);
            return Build();
        }

        public Condutor ComCpf(string cpf)
        {
            Cpf = cpf;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
