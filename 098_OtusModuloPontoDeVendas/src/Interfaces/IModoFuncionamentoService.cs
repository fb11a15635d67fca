using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Interface responsável pelo service referente ao Modo de Funcionamento.
    /// </summary>
    public interface IModoFuncionamentoService
    {
        /// <summary>
        ///     Método responsavel por retornar os Modos de Funcionamento.
        /// </summary>
        IList<IModoFuncionamento> ObterModosFuncionamento();
    }
}
