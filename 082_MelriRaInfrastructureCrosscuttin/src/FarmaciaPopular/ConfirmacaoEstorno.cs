using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://service.datasus.org/", TypeName = "ConfirmacaoEstornoDTO")]
    public class ConfirmacaoEstorno
    {
        public ConfirmacaoEstorno() { }
        public ConfirmacaoEstorno(Medicamento[] medicamentos, string descricaoMensagemErro, string situacaoEstorno, string estorno)
        {
            Medicamentos = medicamentos;
            DescricaoMensagemErro = descricaoMensagemErro;
            SituacaoEstorno = situacaoEstorno;
            Estorno = estorno;
        }
        [System.Xml.Serialization.SoapElementAttribute(ElementName = "arrMedicamentoDTO", IsNullable = true)]
        public Medicamento[] Medicamentos { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "descMensagemErro", IsNullable = true)]
        public string DescricaoMensagemErro { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "inSituacaoEstorno", IsNullable = true)]
        public string SituacaoEstorno { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "nuEstorno", IsNullable = true)]
        public string Estorno { get; set; }

        public IEnumerable<Medicamento> ObterMedicamentosEstornados(Solicitacao solicitacao)
        {
            return Medicamentos.Select(itemEstornado =>
            {
                var medicamento = solicitacao.Medicamentos.FirstOrDefault(i => i.CodigoBarra.Equals(itemEstornado.CodigoBarra));
                return FluentFactory<MedicamentoFactory>.Init()
                    .SetarProdutoServicoEmpresaReferencia(medicamento.ProdutoServicoEmpresaReferencia.ToString())
                    .SetarDescricao(medicamento.Descricao)
                    .SetarCodigoBarras(medicamento.CodigoBarra)
                    .SetarAutorizacaoMedicamento(itemEstornado.AutorizacaoEstorno)
                    .SetarQuantidadeAutorizada(medicamento.QuantidadeAutorizada)
                    .SetarQuantidadeDiariaPrescrita(medicamento.QuantidadePrescrita)
                    .SetarQuantidadeSolicitada(medicamento.QuantidadeSolicitada)
                    .SetarValorPrecoSubsidiadoMs(medicamento.ValorPrecoSubsidiadoMs)
                    .SetarValorPrecoSubsidiadoPaciente(medicamento.ValorPrecoSubsidiadoPaciente)
                    .SetarValorUnitarioVendaApresentacao(medicamento.ValorPrecoVenda)
                    .Criar();
            }).ToList();
        }
    }
}
