/*
 * Binds the generic CSV file to account-movement records. Instances come only from Criar, and
 * Build copies the four current settings into a fresh object, so every Com call inherited from the
 * base class returns a MovimentoContaArquivoCsv.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes
{
    public class MovimentoContaArquivoCsv : ArquivoCsv<MovimentoContaArquivoCsv, MovimentoContaRegistroCsv>
    {
        private MovimentoContaArquivoCsv()
        {
        }

        private MovimentoContaArquivoCsv(IEnumerable<MovimentoContaRegistroCsv> registros, IEnumerable<PropriedadeCsv> propriedadesSelecionadas, bool gerarCabecalho, char separador) 
            : base(registros, propriedadesSelecionadas, gerarCabecalho, separador)
        {
        }

        public static MovimentoContaArquivoCsv Criar()
        {
            return new MovimentoContaArquivoCsv();
        }

        protected override MovimentoContaArquivoCsv Build()
        {
            return new MovimentoContaArquivoCsv(Registros, PropriedadesSelecionadas, GerarCabecalho, Separador);
        }
    }
}
