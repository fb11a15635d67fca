using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais
{
    /// <summary>
    ///     Modal rodoviário
    /// </summary>
    public class Rodo : Modal
    {
        /// <summary>
        /// Road mode data; Build copies only references, so the lists are shared between copies.
        /// </summary>
        private Rodo(InfAntt infantt, VeicTracao veictracao, List<VeicReboque> veicreboque, List<LacRodo> lacres)
        {
            InfAntt = infantt;
            VeicTracao = veictracao;
            VeicReboque = veicreboque;
            Lacres = lacres;
        }

        /// <summary>
        /// Build
        /// </summary>
        protected Rodo Build()
        {
            return new Rodo(
                InfAntt,
                VeicTracao,
                VeicReboque,
                Lacres
            );
        }

        /// <summary>
        /// Informações do RNTRC da Empresa
        /// </summary>
        [XmlElement(ElementName = "infANTT")] public InfAntt InfAntt { get; set; }

        /// <summary>
        /// Informações Identificação do Veículo de Tração
        /// </summary>
        [XmlElement(ElementName = "veicTracao")] public VeicTracao VeicTracao { get; set; }

        /// <summary>
        ///  Informações Identificação do veículo de Reboque
        /// </summary>
        [XmlElement(ElementName = "veicReboque")] public List<VeicReboque> VeicReboque { get; set; }

        /// <summary>
        /// Lacres Rodoviários
        /// </summary>
        [XmlElement(ElementName = "lacRodo")] public List<LacRodo> Lacres { get; set; }

        private Rodo() { }

        /// <summary>
        /// Criar
        /// </summary>
        public static Rodo Criar() => new Rodo();

        /// <summary>
        /// Informações da ANTT
        /// </summary>
        public Rodo ComInfAntt(InfAntt infantt) => new Func<Rodo>(() =>
        {
            InfAntt = infantt;
            return Build();
        })();

        /// <summary>
        /// Informações de identificação do veículo de tração
        /// </summary>
        public Rodo ComVeicTracao(VeicTracao veictracao) => new Func<Rodo>(() =>
        {
            VeicTracao = veictracao;
            return Build();
        })();

        /// <summary>
        /// Informações de identificações do veículos de reboque
        /// </summary>
        public Rodo ComVeicReboque(List<VeicReboque> veicreboque) => new Func<Rodo>(() =>
        {
            VeicReboque = veicreboque;
            return Build();
        })();

        /// <summary>
        /// Lacres rodoviários.
        /// </summary>
        public Rodo ComLacres(List<LacRodo> lacres) => new Func<Rodo>(() =>
        {
            Lacres = lacres;
            return Build();
        })();
    } //Rodo
}
