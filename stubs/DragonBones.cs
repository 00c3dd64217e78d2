// Stand-in for the DragonBones animation runtime: HeroAttackSync imports the namespace and calls nothing from it.
namespace DragonBones
{
}
