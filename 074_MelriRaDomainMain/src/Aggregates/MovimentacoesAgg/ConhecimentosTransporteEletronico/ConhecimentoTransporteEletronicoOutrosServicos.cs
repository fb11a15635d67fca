/*
 * Models the other-services part of an electronic transport document, built fluently: Criar
 * returns an empty instance, and each Com method writes one value onto the instance it is called
 * on, then through Build returns a new instance holding every value gathered so far. Chaining
 * Criar().ComServicoPrestado(...).ComQuantidade(...) therefore carries earlier values forward.
 * Collections and the federal tax object are passed by reference, so instances in a chain share
 * them.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ConhecimentoTransporteEletronicoOutrosServicos
    {
        /// <summary>
        /// Private, like the other constructor, so instances come only from Criar or Build.
        /// </summary>
        ConhecimentoTransporteEletronicoOutrosServicos()
        {
        }

        ConhecimentoTransporteEletronicoOutrosServicos(string servicoprestado, decimal quantidade, IEnumerable<InformacaoSeguro> informacoesseguro, IEnumerable<DocumentoReferenciado> documentosfiscaisreferenciados, IEnumerable<Percurso> percursos, ImpostoFederal impostoFederal)
        {
            ServicoPrestado = servicoprestado;
            Quantidade = quantidade;
            Seguros = informacoesseguro;
            DocumentosReferenciados = documentosfiscaisreferenciados;
            Percursos = percursos;
            ImpostoFederal = impostoFederal;
        }

        public virtual string ServicoPrestado { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        public virtual IEnumerable<InformacaoSeguro> Seguros { get; protected set; }
        public virtual IEnumerable<DocumentoReferenciado> DocumentosReferenciados { get; protected set; }
        public virtual IEnumerable<Percurso> Percursos { get; protected set; }
        public virtual ImpostoFederal ImpostoFederal { get; protected set; }

        /// <summary>
        /// Copies the current property values into a new instance; the instance the Com method ran
        /// on keeps those values as well, because its setter already changed it.
        /// </summary>
        protected virtual ConhecimentoTransporteEletronicoOutrosServicos Build()
        {
            return new ConhecimentoTransporteEletronicoOutrosServicos(ServicoPrestado, Quantidade, Seguros, DocumentosReferenciados, Percursos, ImpostoFederal);
        }

        public static ConhecimentoTransporteEletronicoOutrosServicos Criar()
        {
            return new ConhecimentoTransporteEletronicoOutrosServicos();
        }

        public virtual ConhecimentoTransporteEletronicoOutrosServicos ComServicoPrestado(string servicoprestado)
        {
            // Null or empty service text is checked through AssertionConcern before the property
            // is assigned; the message names the field and the runtime type.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(servicoprestado), string.Format(Messages.exception_Invalido, "Serviço prestado", GetType().Name));

            ServicoPrestado = servicoprestado;
            return Build();
        }

        public virtual ConhecimentoTransporteEletronicoOutrosServicos ComQuantidade(decimal quantidade)
        {
            // No range check here, so zero or negative quantities are stored as given.
            Quantidade = quantidade;
            return Build();
        }

        public virtual ConhecimentoTransporteEletronicoOutrosServicos ComInformacoesSeguro(IEnumerable<InformacaoSeguro> informacoesseguro)
        {
            // Stores the reference as passed; null is not checked here, nor in the other
            // collection setters.
            Seguros = informacoesseguro;
            return Build();
        }

        public virtual ConhecimentoTransporteEletronicoOutrosServicos ComDocumentosFiscaisReferenciados(IEnumerable<DocumentoReferenciado> documentosfiscaisreferenciados)
        {
            DocumentosReferenciados = documentosfiscaisreferenciados;
            return Build();
        }

        public virtual ConhecimentoTransporteEletronicoOutrosServicos ComPercursos(IEnumerable<Percurso> percursos)
        {
            Percursos = percursos;
            return Build();
        }

        public virtual ConhecimentoTransporteEletronicoOutrosServicos ComImpostoFederal(ImpostoFederal impostoFederal)
        {
            ImpostoFederal = impostoFederal;
            return Build();
        }
    }
}
