/*
 * Writes the XML files of an electronic fiscal receipt (CFe) to disk when it is finalized or
 * cancelled. Both event overloads pass their entity to one private Handle. It builds a
 * GeradorArquivos for the issuing company's CpfCnpj and writes an authorized or cancellation file
 * depending on the receipt's situation.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Handlers
{
  [DoNotVirtualize]
  public class CupomFiscalEletronicoHandler : 
    IDomainEventHandler<EfetivouCupomFiscalEletronicoEvent>,
    IDomainEventHandler<CancelouCupomFiscalEletronicoEvent>
  {
    public void Handle(EfetivouCupomFiscalEletronicoEvent domainEvent)
    {
      Handle(domainEvent.Entity);
    }

    public void Handle(CancelouCupomFiscalEletronicoEvent domainEvent)
    {
      Handle(domainEvent.Entity);
    }

    private void Handle(CupomFiscalEletronico cupomFiscalEletronico)
    {
      // A null entity is ignored, so either event may carry none without failing.
      if (cupomFiscalEletronico.IsNull()) return;

      var geradorArquivos = new GeradorArquivos(cupomFiscalEletronico.Empresa.CpfCnpj);

      // Only a Concluido receipt with stored XML gets an authorized file, named from the key
      // extracted from ChaveAcesso, e.g. "<key>-CFe.xml".
      if (cupomFiscalEletronico.Situacao.Is<Concluido>() && !string.IsNullOrEmpty(cupomFiscalEletronico.XmlTexto))
      {
        geradorArquivos.GerarArquivoAutorizado(string.Format("{0}-CFe.xml", HelperString.ExtrairChaveDfe(cupomFiscalEletronico.ChaveAcesso)), cupomFiscalEletronico.XmlTexto, TipoDocumento.CFe, HelperString.ExtrairChaveDfe(cupomFiscalEletronico.ChaveAcesso));
      }

      // This check is independent of the one above. A Cancelado receipt with no cancellation XML
      // writes nothing, and a written file is named "<key>-canc-CFe.xml".
      if (cupomFiscalEletronico.Situacao.Is<Cancelado>() && !string.IsNullOrEmpty(cupomFiscalEletronico.XmlTextoCancelamento))
      {
        geradorArquivos.GerarArquivoCancelado(HelperString.ExtrairChaveDfe(cupomFiscalEletronico.ChaveAcesso), string.Format("{0}-canc-CFe.xml", HelperString.ExtrairChaveDfe(cupomFiscalEletronico.ChaveAcesso)), cupomFiscalEletronico.XmlTextoCancelamento, TipoDocumento.CFe);
      }
    }
  }
}
