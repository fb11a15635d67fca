using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VWTech
{
    /// <summary>
    /// DefiniÃ§Ã£o de funÃ§Ãµes externas disponibilizadas na DLL fornecida pela VWTech que realiza toda manipulaÃ§Ã£o dos concentradores VWTech
    /// </summary>
    public class VWTechDeclaracoes
    {
        /// <summary>
        /// Abre a porta de comunicaÃ§Ã£o com o concentrador. Pode ser Comm Serial ou Socket 
        /// </summary>
        /// <returns>0 - Sucesso, else = Comando falhou ou sem Resposta do concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int InicializaCom(int portaCom, string hostIp, int portaIp);


        /// <summary>
        /// Obter informaÃ§Ãµes de conexÃ£o com o concentrador.
        /// </summary>
        /// <returns>-6-Porta ocupada -5- ModemStatus -4-Write erro(Modo=1)-3- Erro de socket(Modo=1)-2- SemConexao(Modo=1)-1-Nao Inicializada 0-Ok 1-Inicializada</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int StatusCom();

        /// <summary>
        /// Fecha a porta de comunicaÃ§Ã£o com o concentrador. NÃ£o tem efeito se porta nÃ£o estiver aberta
        /// </summary>        
        /// <returns>0 - Sucesso, else = Fechado</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int FinalizaCom();

        /// <summary>
        /// Altera o campo idcom que trata endereÃ§amento em redes com mais de 1 concentrador.
        /// </summary>
        /// <param name="newId">novo id de endereÃ§amento</param>        
        /// <returns>O IdCom Atual</returns>        
        [DllImport("ControlTech32.dll")]
        public static extern int SetId(int newId);

        /// <summary>
        /// Sobrescreve as infoemaÃ§Ãµes de Configuracao de um Canal(bico).
        /// </summary>
        /// <param name="slot">NÂº de 0 a 15 para nÂº do slot de comunicaÃ§Ã£o(Placa) de bicos. 16 para ser normal de concentrador </param>
        /// <param name="canal">NÂº de 1 a 8 indica o canal do slot(Bico da placa)</param>                            
        /// <param name="lados">Bitwise 0x01 para o lado ESQUERDO e/ou 0x02 para o lado DIREITO </param>
        /// <param name="configuracao">Obrigatorio ter 14 digitos (VER DOC) de : 2 digitos de Casas Inteiras e demais de decimal + String com CrLf como eding</param>
        /// <returns>0 - Sucesso, else = Comando falhou ou sem Resposta do Concentrador</returns>        
        [DllImport("ControlTech32.dll")]
        public static extern int SetConfig(int slot, int canal, int lados, string configuracao);

        /// <summary>
        /// Obter o status geral do bico (em quantos bytes depende do nÂº de canais).
        /// </summary>
        /// <param name="nBico">Bitwise dos bicos(ou bico) a se obter o status.(1 - Dir, 2 - Esq, 3 - Em pe)</param>        
        /// <param name="status">RetornarÃ¡ em pares para cada canal(X); Lados:1 = 01; 2 = 10; 3 = 11. Status DEVE ter no mÃ­nimo 11 Bytes</param>
        /// <returns>0 - Sucesso, Retorna em pares(01,02,09,0A)(Min 11 Bytes), else Comando falhou ou sem Resposta do Concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetStatusBico(int nBico, byte[] status);

        /// <summary>
        /// Verifica se hÃ¡ abastecimentos para ser consumidos
        /// </summary>
        /// <param name="abastecimento">Status DEVE ter no mÃ­nimo 25 Bytes(Caso nÂº ConfigDisplay = 1,Display principal. Se = 2 dispÃµe de mais 30 bytes)</param>
        /// <returns>0-Sem abastecimento,1-Concluiu Leitura,-1-Maquina Ocupada,-2-Abastecimento ainda nÃ£o concluido</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetAbastecimento(byte[] abastecimento);

        /// <summary>
        /// Verifica se hÃ¡ abastecimento na fila. Esta funÃ§Ã£o tem sobrecarga.
        /// </summary>
        /// <param name="abastecimento">StringBuilder</param>
        /// <returns>0-Sem abastecimento,1-Concluiu Leitura,-1-Maquina Ocupada,-2-Abastecimento ainda nÃ£o concluido</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetAbastecimento(StringBuilder abastecimento);

        /// <summary>
        /// Apaga o Abastecimento Da RAM do Concentrador.
        /// </summary>
        /// <param name="idAbast">Id do Abastecimento</param>
        /// <returns>0 - Sucesso, else == Comando falhou ou sem Resposta do concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int ApagaAbastecimento(int idAbast);

        /// <summary>
        /// Compara os dados do display do concentrador com os dados passados por parametro
        /// </summary>
        /// <param name="bico">NÂº do Bico a ser testado. Somente 1 por vez (1-Dir, 2-Esq)</param>
        /// <param name="dadosDisplay">String de no mÃ­nimo 8 dÃ­gitos</param>
        /// <returns>0-Sucesso, 1-Erro no display, < 0 = Comando falhou ou sem Resposta do Concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetDisplay(int bico, string dadosDisplay);

        /// <summary>
        /// FunÃ§Ã£o para ler o abastecimento. NÃ£o confirma os dados da memÃ³ria Flash Interna do CPU
        /// </summary>
        /// <param name="posMem">PosiÃ§Ã£o inÃ­cial que tem o abastecimento. Obtido atravÃ©s do GetAbastecimento</param>
        /// <param name="abastecimento">sem essa carga nada funcionarÃ¡</param>
        /// <returns>0-Sucesso, < 0 = Comando falhou ou sem Resposta do Concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int RamDownLoad(int posMem, string abastecimento);

        /// <summary>
        /// LÃª os encerrantes do concentrador para um canal (Bico).
        /// </summary>
        /// <param name="bico">NÂº do Bico ON-LINE (1-Dir, 2-Esq)</param>
        /// <param name="dadosEncerrante">dadosEncerrante tem original 9 bytes : Encerrante(Centena de Milhar->0x12)+Litros(0x3456)</param>  
        /// <returns>0-Sucesso, < 0 = Comando falhou ou sem Resposta do Concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetEncerrantes(int bico, byte[] dadosEncerrante);

        /// <summary>
        /// Altera o preÃ§o na memÃ³ria do concentrador.
        /// </summary>
        /// <param name="bico">NÂº do Bico (1 ou 2) (Cod original 0x33 = 1 e 0x44 = 2)</param>
        /// <param name="preco">8 dÃ­gitos para Preco</param>
        /// <returns>0-Sucesso, 0xC3-ParÃ¢metro invÃ¡lido,0xff-InvÃ¡lido, < 0 = Comando falhou ou sem Resposta do Concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int AlteraPreco(int bico, string preco);

        /// <summary>
        /// Seta o Relogio do Concentrador
        /// </summary>
        /// <param name="dataHora">Leitura de 14 bytes(DDMMAAhhmmssAM) Equivalente a 6 </param>                 
        /// <returns>0-Sucesso, < 0 = Comando falhou ou sem Resposta do Concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int SetRelogio(string dataHora);

        /// <summary>
        /// Busca no relogio do concentrador
        /// </summary>
        /// <param name="dataHora">tem minimo de 14 de tamanho, pois Data(DDMMAA)+Hora(hhmmssffAM)</param>        
        /// <returns>0 para permissÃ£o ultrapassada,< 0 comando falhou</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetRelogio(byte[] dataHora);

        /// <summary>
        /// Inicializa um preset em valor. Somente para bico parado.
        /// </summary>
        /// <param name="bico">NÂº do Bico Online (1 ou 2). (Cod original 0x33 = 1 e 0x44 = 2)</param>
        /// <param name="valor">Em texto plano max 8 digitos</param>
        /// <returns>0 - Preset definido,0xC0-Undefined,0xC1-Valor fora de faixa,0xC2-Tempo de atendimento exgotado </returns>
        [DllImport("ControlTech32.dll")]
        public static extern int PresetValor(int bico, string valor);

        /// <summary>
        /// Inicializa um preset em litros. Somente para bico parado.
        /// </summary>
        /// <param name="bico">NÂº do Bico Online (1 ou 2). (Cod original 0x33 = 1 e 0x44 = 2)</param>
        /// <param name="litros">Em texto plano max 8 digitos</param>
        /// <returns>0 - Preset definido,0xC4-Volume fora de faixa,0xC2-Tempo de atendimento exgotado </returns>
        [DllImport("ControlTech32.dll")]
        public static extern int PresetLitros(int bico, string litros);

        /// <summary>
        /// ObtÃ©m o byte correspondente a configuraÃ§Ã£o da vÃ¡lvula do bico
        /// </summary>
        /// <param name="slot">NÂº de 0 a 15 para nÂº do slot de comunicaÃ§Ã£o(Placa) de bicos. 16 para ser normal de concentrador.</param>
        /// <param name="canal">NÂº de 1 a 8 indica o canal do slot(Bico da placa)</param>
        /// <param name="dadosCanal">Retorna 4 bytes: Buffer[0] = canal id, Buffer[1] = Tipo de VÃ¡lvula, Buffer[2] = ModoOperacao, Buffer[3] = ModoDisplay</param>
        /// <returns>0 - Sucesso, else == Comando falhou ou sem Resposta do concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetConfig(int slot, int canal, byte[] dadosCanal);

        /// <summary>
        /// Obter as tensÃµes do concentrador
        /// </summary>
        /// <param name="tensoes">Informa as 3 tensoes e 1 de referencia 5 bytes.</param>
        /// <returns>0 - Sucesso, else = Comando falhou ou sem Resposta do concentrador</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetTensoes(string tensoes);

        /// <summary>
        /// Adjusta o nivel do brilho do display;
        /// </summary>
        /// <param name="newNivel">valor de 0(low) a 255(High)</param>
        /// <returns>0 - Nivel Aceito,0xC3-Valor InvÃ¡lido, 0xff-InvÃ¡lido</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int BrilhoDisplay(int newNivel);

        /// <summary>
        /// Autoriza um bico para o abastecimento
        /// </summary>
        /// <param name="bico">Bitwise para o lado ESQUERDO e/ou 0x02 para o lado DIREITO</param>
        /// <returns>0,-5,-6,(0xC1),(0xC2)</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int AutorizaAbastecimento(int bico);

        /// <summary>
        /// Cancela autorizaÃ§Ã¢o de novos abastecimentos de um bico.
        /// </summary>
        /// <param name="bico">NÂº do Bico (1 = Direito,2 = Esquerdo)</param>
        /// <returns>0 Sucesso >0 erro</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int CancelaAutorizacao(int bico);

        /// <summary>
        /// ObtÃ©m o fator de calibraÃ§Ã£o do Bico.
        /// </summary>
        /// <param name="bico">NÂº do Bico</param>
        /// <param name="fator">Fator com 5 dÃ­gitos. Ã‰ uma String</param>
        /// <returns>0 Sucesso... e dependendo do erro->(-4),(0xC3),(0xC2)</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int GetFator(int bico, string fator);

        /// <summary>
        /// Altera o fator de calibraÃ§Ã£o do bico em questÃ£o.
        /// </summary>
        /// <param name="bico">NÂº do Bico</param>
        /// <param name="fator">Fator com 5 dÃ­gitos. Ã‰ uma String</param>
        /// <returns>0 Sucesso... e dependendo do erro->(-4),(0xC3),(0xC2)</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int SetFator(int bico, string fator);

        /// <summary>
        /// Faz o Update do concentrador.
        /// </summary>
        /// <param name="arquivo">Caminho completo do arquivo Bios</param>
        /// <returns>0-Sucesso...demais codigos consultar documentaÃ§Ã£o</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int UpLoadBios(string arquivo);

        /// <summary>
        /// Seta o status do log
        /// </summary>
        /// <param name="active">na biblioteca 0-Desligado 1-Ligado</param>
        /// <returns>0 igual a desativado, 1 igual ativado</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int SetLog(int active);

        /// <summary>
        /// Faz com que o processamento seja iterrompido por um instante
        /// </summary>                      
        /// <returns>0 caso tudo ok, -1 caso ocorra problema</returns>
        [DllImport("ControlTech32.dll")]
        public static extern int CommBusy();
    }
}
