/*
 * Fluent builder for DetExportFacede that collects the drawback number, export registration,
 * exported quantity and access key. Each setter returns this, and Criar passes the current values
 * to a new facade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DetExportFaceFactory
    {
        private int _numeroDrawback;
        private int _numeroRegistroExportacao;
        private decimal _quantidadeExportada;
        private string _chaveAcessoNfeExportacao;

        public DetExportFaceFactory SetarNumeroDrawback(int numeroDrawback)
        {
            _numeroDrawback = numeroDrawback;
            return this;
        }

        public DetExportFaceFactory SetarNumeroRegistroExportacao(int numeroRegistroExportacao)
        {
            _numeroRegistroExportacao = numeroRegistroExportacao;
            return this;
        }

        public DetExportFaceFactory SetarQuantidadeExportada(decimal quantidadeExportada)
        {
            _quantidadeExportada = quantidadeExportada;
            return this;
        }

        public DetExportFaceFactory SetarChaveAcessoNfeExportacao(string chaveAcesso)
        {
            // Only the key is passed through LimparEspacos. It later decides whether the export
            // indicator group exists at all, so if the key is never set, the registration number
            // and quantity go unused.
            _chaveAcessoNfeExportacao = chaveAcesso.LimparEspacos();
            return this;
        }

        public IDetExportFacede Criar()
        {
            // Numbers that were never set reach the facade as 0.
            return new DetExportFacede(_numeroDrawback, _numeroRegistroExportacao, _quantidadeExportada, _chaveAcessoNfeExportacao);
        }
    }
}
