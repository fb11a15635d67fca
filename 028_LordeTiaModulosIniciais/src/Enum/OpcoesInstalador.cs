/*
 * Names the three installer choices Instalar, Atualizar and Remover.
 */
namespace LordeTia.Modulos.Iniciais.Enum
{
    public enum OpcoesInstalador
    { 
        Instalar,
        Atualizar,
        Remover,
    }
}
