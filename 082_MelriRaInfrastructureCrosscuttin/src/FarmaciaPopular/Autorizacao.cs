using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://service.datasus.org/", TypeName = "AutorizacaoDTO")]
    public class Autorizacao
    {
        [System.Xml.Serialization.SoapElementAttribute(ElementName = "arrMedicamentoDTO", IsNullable = true)]
        public Medicamento[] Medicamentos { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "coSolicitacaoFarmacia", IsNullable = true)]
        public string SolicitacaoFarmacia { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "descMensagemErro", IsNullable = true)]
        public string DescricaoMensagem { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "inAutorizacaoSolicitacao", IsNullable = true)]
        public string AutorizacaoSolicitacao { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "noPessoa", IsNullable = true)]
        public string NomePessoa { get; set; }

        [System.Xml.Serialization.SoapElementAttribute(ElementName = "nuAutorizacao", IsNullable = true)]
        public string NumeroAutorizacao { get; set; }

        public IEnumerable<Medicamento> ObterMedicamentosAutorizados(Solicitacao solicitacao)
        {
            return solicitacao.Medicamentos.ToListEmptyWhenNull().Select(x =>
            {
                var autorizado = AutorizacaoSolicitacao.Equals("00S") || AutorizacaoSolicitacao.Equals("01S");
                var medicamentoAutorizado = Medicamentos?.FirstOrDefault(i => i.CodigoBarra.Equals(x.CodigoBarra));

                var divisor = x.QuantidadeInformada > 0 ? x.QuantidadeSolicitada / x.QuantidadeInformada : x.QuantidadeSolicitada;
                var retorno = FluentFactory<MedicamentoFactory>.Init()
                    .SetarProdutoServicoEmpresaReferencia(x.ProdutoServicoEmpresaReferencia.ToString())
                    .SetarDescricao(x.Descricao)
                    .SetarCodigoBarras(x.CodigoBarra)
                    .SetarQuantidadeInformada(autorizado ? (medicamentoAutorizado?.QuantidadeAutorizada ?? 0) / divisor : x.QuantidadeInformada)
                    .SetarAutorizacaoMedicamento(medicamentoAutorizado?.AutorizacaoMedicamento ?? string.Empty)
                    .SetarQuantidadeAutorizada(medicamentoAutorizado?.QuantidadeAutorizada ?? 0)
                    .SetarQuantidadeDiariaPrescrita(autorizado ? medicamentoAutorizado?.QuantidadePrescrita ?? 0 : x.QuantidadePrescrita)
                    .SetarQuantidadeSolicitada(autorizado ? medicamentoAutorizado?.QuantidadeSolicitada ?? 0 : x.QuantidadeSolicitada)
                    .SetarValorPrecoSubsidiadoMs(medicamentoAutorizado?.ValorPrecoSubsidiadoMs ?? 0)
                    .SetarValorPrecoSubsidiadoPaciente(medicamentoAutorizado?.ValorPrecoSubsidiadoPaciente ?? 0)
                    .SetarValorUnitarioVendaApresentacao(autorizado ? medicamentoAutorizado?.ValorPrecoVenda ?? 0 : x.ValorPrecoVenda)
                    .Criar();
                return retorno;
            }).ToListEmptyWhenNull();
        }
    }
}
