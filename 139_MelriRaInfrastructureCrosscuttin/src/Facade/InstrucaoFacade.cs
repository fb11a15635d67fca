namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    /// <summary>
    /// An instruction of the account (the bank's code and its days); the slip turns it into the
    /// bank's own instruction when it knows its bank. Code 0 is no instruction.
    /// </summary>
    public class InstrucaoFacade
    {
        public InstrucaoFacade(int codigo, int dias)
        {
            Codigo = codigo;
            Dias = dias;
        }

        public int Codigo { get; }
        public int Dias { get; }
    }

    public class InstrucaoFacadeFactory
    {
        private int _codigo;
        private int _dias;

        public InstrucaoFacadeFactory SetarCodigo(int codigo) { _codigo = codigo; return this; }
        public InstrucaoFacadeFactory SetarDias(int dias) { _dias = dias; return this; }

        public InstrucaoFacade Criar() => new InstrucaoFacade(_codigo, _dias);
    }
}
